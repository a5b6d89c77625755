// Stand-in for the CommunityToolkit.WinUI converters, which no registry here serves: the ones the
// window's XAML names, each doing the conversion its name says. Like the toolkit's, they turn
// their result into the binding's target type, so "Visible" or "0,8,0,0" can be given as text.
using System;
using System.Collections;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;

namespace CommunityToolkit.WinUI.Converters
{
    /// <summary>
    /// TrueValue when the value is true, else FalseValue; a "True" parameter swaps them.
    /// ConvertBack maps TrueValue back to true.
    /// </summary>
    public class BoolToObjectConverter : DependencyObject, IValueConverter
    {
        public object TrueValue { get; set; }
        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language) =>
            Typed(targetType, value is bool b && b ^ IsNegated(parameter) ? TrueValue : FalseValue);

        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            Equals(value, Typed(value?.GetType(), TrueValue)) ^ IsNegated(parameter);

        private static bool IsNegated(object parameter) => bool.TryParse(parameter as string, out bool negate) && negate;

        internal static object Typed(Type targetType, object value) =>
            targetType == null || targetType == typeof(object) || value == null ? value : XamlBindingHelper.ConvertValue(targetType, value);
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
    /// TrueValue when the number is greater than GreaterThan (0 by default), else FalseValue.
    /// </summary>
    public class DoubleToObjectConverter : DependencyObject, IValueConverter
    {
        public double GreaterThan { get; set; }
        public object TrueValue { get; set; }
        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language) =>
            BoolToObjectConverter.Typed(targetType, value != null && System.Convert.ToDouble(value) > GreaterThan ? TrueValue : FalseValue);

        public object ConvertBack(object value, Type targetType, object parameter, string language) => throw new NotSupportedException();
    }

    public class DoubleToVisibilityConverter : DoubleToObjectConverter
    {
        public DoubleToVisibilityConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// EmptyValue for a null or empty text, else NotEmptyValue.
    /// </summary>
    public class EmptyStringToObjectConverter : DependencyObject, IValueConverter
    {
        public object EmptyValue { get; set; }
        public object NotEmptyValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language) =>
            BoolToObjectConverter.Typed(targetType, string.IsNullOrEmpty(value?.ToString()) ? EmptyValue : NotEmptyValue);

        public object ConvertBack(object value, Type targetType, object parameter, string language) => throw new NotSupportedException();
    }

    /// <summary>
    /// Visible for a collection with items, Collapsed for an empty one or null.
    /// </summary>
    public class CollectionVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is IEnumerable items && items.Cast<object>().Any() ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, string language) => throw new NotSupportedException();
    }
}
