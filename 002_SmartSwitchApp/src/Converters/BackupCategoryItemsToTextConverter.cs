/*
 * Gives the localized label for a CategoryType row, using the key that
 * ConstValues.BackupCategoriesTypesTranslationsDictionary holds for its Category. It mirrors the
 * override in BackupCategoryItemsToImageConverter for AppleAppList_Category with IsApple set.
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
    public class BackupCategoryItemsToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Returned as is for values that are not CategoryType.
            var translationKey = string.Empty;
            if (value is CategoryType categoryType)
            {
                ConstValues.BackupCategoriesTypesTranslationsDictionary.GetTextFromDictionary(categoryType.Category, out translationKey);

                // The override replaces the looked-up key and must run before localization, so
                // that the replacement key is the one translated.
                if (categoryType.Category == BnRCategory.AppleAppList_Category && categoryType.IsApple)
                {
                    translationKey = "MNU_DataIphoneApps";
                }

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
