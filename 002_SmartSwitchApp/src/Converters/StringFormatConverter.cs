using System;

using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Converters;

/// <summary>
/// Puts the value into Format: a string ID whose text holds "{0}" (an item count), or, when no
/// such string exists, Format itself (a date pattern such as "{0:g}").
/// </summary>
public class StringFormatConverter : IValueConverter
{
    public string Format { get; set; } = "{0}";

    public object Convert(object value, Type targetType, object parameter, string language)
    {
        var format = Format.GetLocalized();
        return string.Format(string.IsNullOrEmpty(format) ? Format : format, value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
