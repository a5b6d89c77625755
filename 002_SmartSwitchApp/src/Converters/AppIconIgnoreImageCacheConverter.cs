/*
 * Maps a file path to a BitmapImage built with IgnoreImageCache, so a file rewritten at the same
 * path is read anew rather than served from the image cache. Anything that is not an existing file
 * path gets the default app icon.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml;
using System;


namespace SmartSwitchApp.Converters
{
    public class AppIconIgnoreImageCacheConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is string path
                && System.IO.File.Exists(path))
            {
                // The path goes straight to new Uri, so it has to be in a form Uri accepts, such
                // as an absolute path.
                BitmapImage image = new BitmapImage()
                {
                    CreateOptions = BitmapCreateOptions.IgnoreImageCache,       // image source update from backup.Db.BackupPath is not updated when using XamlBindingHelper.ConvertValue(typeof(ImageSource), url.path);  use bitmap image because it will go ignore cache. 
                    UriSource = new Uri(path)
                };

                return image;
            }
            
            string iconPath = @"/Assets/Images/Backup/AppInfoDefaultIcon.png";
            return XamlBindingHelper.ConvertValue(typeof(ImageSource), iconPath);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
