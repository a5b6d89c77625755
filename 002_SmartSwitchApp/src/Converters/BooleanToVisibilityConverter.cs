/*
 * Maps true to Visible and everything else, including null and non-bool values, to Collapsed.
 * ConvertBack reverses this, reporting true only for Visible.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;
using Windows.UI.ViewManagement.Core;


namespace SmartSwitchApp.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is bool && (bool)value)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Collapsed and any non-Visibility value both give false, so a round trip of false
            // stays false.
            if (value is Visibility && (Visibility)value == Visibility.Visible)
            {
                return true;
            }
            return false;
        }
    }
}
