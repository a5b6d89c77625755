/*
 * Image helpers for backup screens. One loads a bitmap fully from a file on disk into memory; the
 * other maps an app resource name to an icon asset path under the app's image folders.
 */
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using Windows.Storage.Streams;

namespace SmartSwitchApp.Helpers;

public static class ImageHelper
{
    /// <summary>
    /// Any failure, such as a missing or unreadable file or undecodable data, is caught and yields
    /// null instead of an exception.
    /// </summary>
    public static BitmapImage? GetBitmapImageFromPath(string filePath, int decodePixelWidth = 0)
    {
        try
        {
            // The whole file is read into memory first, so the file itself is not held open while
            // the image decodes.
            MemoryStream stream = new(File.ReadAllBytes(filePath));
            stream.Position = 0;
            using var ras = stream.AsRandomAccessStream();
            // IgnoreImageCache makes each call decode this data afresh instead of reusing a cached
            // image.
            BitmapImage image = new()
            {
                CreateOptions = BitmapCreateOptions.IgnoreImageCache
            };
            // Zero or a negative value keeps the image's own size; a positive value asks for a
            // square decode with that many pixels on each side, for example 48 by 48.
            if (decodePixelWidth > 0)
            {
                image.DecodePixelWidth = decodePixelWidth;
                image.DecodePixelHeight = decodePixelWidth;
            }
            image.SetSource(ras);
            return image;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// A null or empty name gives the default app icon. A few names are remapped to a different
    /// file name, and any other name is used unchanged as the PNG file name. For example,
    /// "MNU_AppName_KIDS" gives MNU_Kidsmode.png in the icon folder.
    /// </summary>
    public static string GetSamsungIconPath(string appName)
    {
        string appIconName = appName;
        if (string.IsNullOrEmpty(appName))
            return $"/Assets/Images/Backup/AppInfoDefaultIcon.png";

        if (appName == "MNU_AppName_KIDS")
            appIconName = "MNU_Kidsmode";
        else if (appName == "MNU_AppName_HEALTH")
            appIconName = "MNU_SamsungHealth";
        else if (appName == "MNU_AppName_NOTES")
            appIconName = "MNU_NewSamsungNotes";
        else if (appName == "MNU_AppName_PASS")
            appIconName = "MNU_SamSungPass";
        else if (appName == "MNU_AppName_MEMBERS")
            appIconName = "MNU_SamsungMember";
        else if (appName == "MNU_AppName_TVPLUS")
            appIconName = "MNU_TVPlus";
        else if (appName == "MNU_GalaxyAvatar")
            appIconName = "MNU_AREmoji";

        return $"/Assets/Images/Backup/Samsung_Apps_Icon/{appIconName}.png";
    }
}
