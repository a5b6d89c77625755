using System;
using System.Globalization;

using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Converters;

/// <summary>
/// The row text of an Outlook folder: its name and how many items it holds, e.g. "Contacts (12)".
/// </summary>
public class SyncFolderItemToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        return value is SyncFolderItem item
            ? string.Format(CultureInfo.CurrentCulture, "{0} ({1})", item.Folder.strFolderName, item.Folder.numOfPIMsItem)
            : string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
