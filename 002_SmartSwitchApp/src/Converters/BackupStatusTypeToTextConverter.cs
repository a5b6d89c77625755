/*
 * Shows a BackupStatusType as localized text. The status selects a resource key in
 * ConstValues.BackupStatusTypeDictionary, and the key is localized and formatted with the current
 * culture. Any other input gives an empty string.
 */
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml.Data;
using System;
using System.Globalization;

namespace SmartSwitchApp.Converters
{
    public class BackupStatusTypeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var translationKey = string.Empty;
            if (value is BackupStatusType status)
            {
                ConstValues.BackupStatusTypeDictionary.GetTextFromDictionary(status, out translationKey);
                // Format gets no arguments, so the localized status text must hold no {0}-style
                // placeholders.
                translationKey = string.Format(CultureInfo.CurrentCulture, translationKey.GetLocalized());
            }

            return translationKey;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
