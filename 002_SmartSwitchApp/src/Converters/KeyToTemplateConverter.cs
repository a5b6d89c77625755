using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace SmartSwitchApp.Converters;

/// <summary>
/// The DataTemplate of Templates whose key is the value's text (a backup type, a data mode, a
/// contact account type), else the one keyed "Default": the icon a ContentPresenter shows.
/// </summary>
public class KeyToTemplateConverter : IValueConverter
{
    public ResourceDictionary Templates { get; set; } = new();

    public object Convert(object value, Type targetType, object parameter, string language)
    {
        var key = value?.ToString() ?? string.Empty;
        return Templates.TryGetValue(key, out var template) ? template : Templates.TryGetValue("Default", out var fallback) ? fallback : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
