// Stand-in for the CommunityToolkit.WinUI converters, which no registry here serves: the ones the
// window's XAML names, each doing the conversion its name says.
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace CommunityToolkit.WinUI.Converters
{
    /// <summary>
    /// TrueValue when the value is true, else FalseValue; ConvertBack maps TrueValue back to true.
    /// </summary>
    public class BoolToObjectConverter : DependencyObject, IValueConverter
    {
        public object TrueValue { get; set; }
        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is bool b && b ^ IsNegated(parameter) ? TrueValue : FalseValue;

        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            Equals(value, TrueValue) ^ IsNegated(parameter);

        private static bool IsNegated(object parameter) => bool.TryParse(parameter as string, out bool negate) && negate;
    }

    public class BoolToVisibilityConverter : BoolToObjectConverter
    {
        public BoolToVisibilityConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Visible when the number is greater than GreaterThan (0 by default), else Collapsed.
    /// </summary>
    public class DoubleToVisibilityConverter : IValueConverter
    {
        public double GreaterThan { get; set; }
        public object TrueValue { get; set; } = Visibility.Visible;
        public object FalseValue { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, string language) =>
            value != null && System.Convert.ToDouble(value) > GreaterThan ? TrueValue : FalseValue;

        public object ConvertBack(object value, Type targetType, object parameter, string language) => throw new NotSupportedException();
    }
}
