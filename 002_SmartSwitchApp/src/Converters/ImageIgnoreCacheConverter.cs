/*
 * Turns a file path into a bitmap that bypasses the image cache, so a file rewritten at the same
 * path shows its new content. When the value is not a string or no file exists at that path, it
 * returns a bundled icon chosen by the converter parameter instead.
 */
using System;
using System.IO;

using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

namespace SmartSwitchApp.Converters;

public class ImageIgnoreCacheConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        // File.Exists returns false for null or empty paths, so those cases reach the icon
        // fallback.
        if (value is string path && File.Exists(path))
        {
            // Convert Path String to ImageSource
            return new BitmapImage()
            {
                CreateOptions = BitmapCreateOptions.IgnoreImageCache,
                UriSource = new Uri(path)
            };
        }

        string file = null;
        // A parameter that is not a string becomes null here and gets the generic file icon.
        switch (parameter as string)
        {
            case "Image/file":
                file = "Photo/ic_photo.png";
                break;
            case "Video/file":
                file = "Video/ic_video.png";
                break;
            case "Folder":
                file = "ic_folder.png";
                break;
            default:
                file = "ic_file.png";
                break;
        }

        // The asset path is converted to an ImageSource the same way a XAML attribute string would
        // be.
        return XamlBindingHelper.ConvertValue(typeof(ImageSource), $"/Assets/Images/Backup/Multimedia/{file}");
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
