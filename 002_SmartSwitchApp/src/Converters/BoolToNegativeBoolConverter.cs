/*
 * Inverts a boolean in both binding directions, so a two-way binding round-trips to the original
 * value.
 */
using Microsoft.UI.Xaml.Data;
using System;
using Windows.UI.ViewManagement.Core;

namespace SmartSwitchApp.Converters
{
    public class BoolToNegativeBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is bool val)
            {
                return !val;
            }
            else
            {
                // Non-bool input, including null, maps to false rather than true, and ConvertBack
                // does the same.
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            if (value is bool val)
            {
                return !val;
            }
            else
            {
                return false;
            }
        }
    }
}
