/*
 * Turns an app icon reference string into an ImageSource for binding. An existing file path is
 * loaded through ImageHelper at the size given as the converter parameter. Any other non-empty
 * string is treated as an icon name in the bundled app-icon asset folder. Empty, non-string or
 * unloadable input yields the default app icon.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Helpers;
using System;
using Windows.UI.ViewManagement.Core;

namespace SmartSwitchApp.Converters
{
    public class AppIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is string path
                && path != "")
            {
                if (System.IO.File.Exists(path))
                {
                    // A missing or non-numeric parameter gives size 0, which is passed on to
                    // ImageHelper unchanged.
                    if (!int.TryParse(parameter?.ToString(), out int size))
                        size = 0;

                    // When ImageHelper yields null, control falls through to the default icon
                    // below.
                    BitmapImage bitmap = ImageHelper.GetBitmapImageFromPath(path, size);
                    if (bitmap != null)
                    {
                        return bitmap;
                    }
                }
                else
                {
                    // A name such as "foo" becomes the asset path ending in foo.png; whether that
                    // asset exists is not checked here.
                    string iconPath = @"/Assets/Images/Backup/Samsung_Apps_Icon/" + path + ".png";
                    return XamlBindingHelper.ConvertValue(typeof(ImageSource), iconPath);
                }
            }
            
            string iconPathDefault = @"/Assets/Images/Backup/AppInfoDefaultIcon.png";
            return XamlBindingHelper.ConvertValue(typeof(ImageSource), iconPathDefault);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
