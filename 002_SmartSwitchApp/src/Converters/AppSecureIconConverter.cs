/*
 * Resolves a secure-folder app icon string to an ImageSource without decoding it into a bitmap.
 * Existing files and paths containing Images/Backup/SecureFolder are handed to XAML as they are.
 * Other non-empty names map to a PNG in the bundled app-icon assets. Empty or non-string values
 * get the default icon.
 */
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml;
using System;


namespace SmartSwitchApp.Converters
{
    public class AppSecureIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is string path
                && path != "")
            {
                // The SecureFolder substring test passes such paths through whether or not
                // File.Exists finds them, so they are never rewritten into the app-icon folder.
                if (System.IO.File.Exists(path) || path.Contains("Images/Backup/SecureFolder"))
                {
                    return XamlBindingHelper.ConvertValue(typeof(ImageSource), path);
                }
                else
                {
                    string iconPath = @"/Assets/Images/Backup/Samsung_Apps_Icon/" + path + ".png";
                    return XamlBindingHelper.ConvertValue(typeof(ImageSource), iconPath);
                }
            }
            string defaultIconPath = @"/Assets/Images/Backup/AppInfoDefaultIcon.png";
            return XamlBindingHelper.ConvertValue(typeof(ImageSource), defaultIconPath);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
