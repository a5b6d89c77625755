/*
 * Binding converter that turns four known storage-folder keys into localized display text and
 * passes any other string through unchanged.
 */
using System;

using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Converters;

public class FolderNameConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        string str = string.Empty;
        // Non-string input, null included, yields an empty string rather than the value itself.
        if (value is string name)
        {
            switch (name)
            {
                case "MNU_InternalStorage":
                    str = ResourceExtensions.GetLocalized("MNU_InternalStorage");
                    break;
                case "MNU_SDCard":
                    str = ResourceExtensions.GetLocalized("MNU_SDCard");
                    break;
                case "MNU_DualMediaStorage":
                    str = ResourceExtensions.GetLocalized("MNU_DualMediaStorage");
                    break;
                case "MU_DownloadFolder1":
                    str = ResourceExtensions.GetLocalized("MU_DownloadFolder1");
                    break;

                // Unrecognized names are shown as given, so ordinary folder names need no resource
                // entry.
                default:
                    str = name;
                    break;
            }
        }

        return str;
    }
    /// <summary>
    /// The binding is one-way only; converting back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
