using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;


namespace SmartSwitchApp.Converters
{
    /// <summary>
    /// Hides the element for the last item (a boxed true) and shows it otherwise; ConvertBack
    /// returns true for any value that is a Visibility other than Visible.
    /// </summary>
    public class LastItemToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is bool count && count ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is Visibility visibility && visibility != Visibility.Visible;
        }
    }
}
