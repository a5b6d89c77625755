/*
 * Loads an image from an existing file path through ImageHelper, at the size passed as the
 * converter parameter. If the value is not a string, the file is missing, or loading yields null,
 * the value's text is handed to XAML's own ImageSource conversion instead.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Helpers;
using System;


namespace SmartSwitchApp.Converters
{
    public class ImageLongPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is not null and string imagePath)
            {
                if (System.IO.File.Exists(imagePath))
                {
                    // A missing or non-numeric parameter falls back to size 0.
                    if (!int.TryParse(parameter?.ToString(), out int size))
                        size = 0;

                    BitmapImage bitmap = ImageHelper.GetBitmapImageFromPath(imagePath, size);
                    if (bitmap != null)
                    {
                        return bitmap;
                    }
                }
            }

            // Null becomes the literal text "empty" for this conversion.
            return XamlBindingHelper.ConvertValue(typeof(ImageSource), value?.ToString() ?? "empty");
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
