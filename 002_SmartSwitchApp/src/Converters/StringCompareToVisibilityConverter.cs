using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace SmartSwitchApp.Converters;

/// <summary>
/// Visible when the text equals the parameter (a button type such as "Warning", a notice such as
/// "None"); without a parameter, Visible when there is any text.
/// </summary>
public class StringCompareToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        var text = value?.ToString();
        var visible = parameter == null ? !string.IsNullOrEmpty(text) : text == parameter.ToString();
        return visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
