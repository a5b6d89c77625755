/*
 * Shows an element only when the bound count is a positive int; converting back yields true for
 * any value other than Visible.
 */
using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace SmartSwitchApp.Converters;

public class ListCountToVisibilityConvert : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        // A null, a long or any other non-int value collapses the element.
        return (value is int && (int)value > 0) ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        return value is Visibility visibility && visibility != Visibility.Visible;
    }
}
