using System;

using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Converters;

/// <summary>
/// The text of a category, a message period or a contacts save type, through the converter of
/// that enum; any other value gives an empty string.
/// </summary>
public class EnumToTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        IValueConverter converter = value switch
        {
            BnRCategory => new BackupCategoriesTypesToTranslationTextConverter(),
            MessagePeriodType => new MessagePeriodTypeToTextConverter(),
            CallAndContactsSaveType => new CallAndContactsSaveTypeToTextConverter(),
            _ => null
        };
        return converter?.Convert(value, targetType, parameter, language) ?? string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
