/*
 * Maps a BnRCategory to its icon by looking up an image file name in
 * ConstValues.BackupCategoriesTypesImagesDictionary, prefixing it with the backup image folder and
 * converting the result to an ImageSource.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;


namespace SmartSwitchApp.Converters
{
    public class BackupCategoriesTypesToImageNameConverter : IValueConverter
    {
        /// <summary>
        /// Prefix joined to each looked-up file name before conversion.
        /// </summary>
        private const string BackupImagesPath = @"/Assets/Images/Backup/";

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // For a value that is not a BnRCategory the name stays empty, so only the bare folder
            // path is converted.
            var ImageName = string.Empty;
            if (value is BnRCategory category)
            {
                ConstValues.BackupCategoriesTypesImagesDictionary.GetTextFromDictionary(category, out ImageName);
            }
            return XamlBindingHelper.ConvertValue(typeof(ImageSource), BackupImagesPath + ImageName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
