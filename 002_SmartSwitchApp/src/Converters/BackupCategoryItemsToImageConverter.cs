/*
 * Picks the icon for a CategoryType row. Its Category selects an image file name from
 * ConstValues.BackupCategoriesTypesImagesDictionary, which is joined to the backup image folder
 * and converted to an ImageSource. The same dictionary drives
 * BackupCategoriesTypesToImageNameConverter, but this converter also reads the IsApple flag and
 * can override the name.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.ViewModels;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;

namespace SmartSwitchApp.Converters
{
    public class BackupCategoryItemsToImageConverter : IValueConverter
    {
        private const string BackupImagesPath = @"/Assets/Images/Backup/";

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Stays empty for any value that is not a CategoryType, so only the folder path is
            // converted.
            var imageName = string.Empty;
            if (value is CategoryType categoryType)
            {
                ConstValues.BackupCategoriesTypesImagesDictionary.GetTextFromDictionary(categoryType.Category, out imageName);

                // The Apple app list category from an Apple source uses ic_data.png instead of its
                // dictionary image; the override must follow the lookup to win.
                if (categoryType.Category == BnRCategory.AppleAppList_Category && categoryType.IsApple)
                {
                    imageName = @"ic_data.png";
                }
            }

            return XamlBindingHelper.ConvertValue(typeof(ImageSource), BackupImagesPath + imageName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
