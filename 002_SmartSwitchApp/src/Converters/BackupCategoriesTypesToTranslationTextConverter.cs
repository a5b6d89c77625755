/*
 * Turns a BnRCategory into display text: the category picks a resource key from
 * ConstValues.BackupCategoriesTypesTranslationsDictionary, and that key is then localized.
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
    public class BackupCategoriesTypesToTranslationTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Input that is not a BnRCategory returns this empty string.
            var translationKey = string.Empty;
            if (value is BnRCategory category)
            {
                ConstValues.BackupCategoriesTypesTranslationsDictionary.GetTextFromDictionary(category, out translationKey);

                // The localized text goes through string.Format with no arguments, so a lone brace
                // in it would make Format throw.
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
