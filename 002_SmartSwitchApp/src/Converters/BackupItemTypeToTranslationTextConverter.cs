/*
 * Translates one ItemType into its own localized label via
 * ConstValues.BackupItemTypeTranslationsDictionary, without grouping related types as
 * BackupItemTypeToRepresentativeTextConverter does.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml.Data;
using System;
using System.Globalization;

namespace SmartSwitchApp.Converters
{
    public class BackupItemTypeToTranslationTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Input that is not an ItemType yields empty text.
            var translationKey = string.Empty;
            if (value is ItemType itemType)
            {
                ConstValues.BackupItemTypeTranslationsDictionary.GetTextFromDictionary(itemType, out translationKey);

                // Formatting with no arguments only unescapes doubled braces; for example, "{{x}}"
                // becomes "{x}".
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
