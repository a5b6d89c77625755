using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace SmartSwitchApp.Utils;

/// <summary>
/// Pickers owned by the main window, and the contact fields a CSV export is written with.
/// </summary>
public static class CommonLogicsUtil
{
    public static async Task<StorageFolder> OpenFolderPicker()
    {
        var picker = new FolderPicker { FileTypeFilter = { "*" } };
        InitializeWithWindow.Initialize(picker, WindowNative.GetWindowHandle(App.Current.GetMainWindow()));
        return await picker.PickSingleFolderAsync();
    }

    /// <summary>
    /// Null when the user cancels; throws when cancellationToken is cancelled first.
    /// </summary>
    public static async Task<StorageFile> OpenCSVFileSavePicker(CancellationTokenSource cancellationToken)
    {
        var picker = new FileSavePicker { SuggestedFileName = "Contacts" };
        picker.FileTypeChoices.Add("CSV", new List<string> { ".csv" });
        InitializeWithWindow.Initialize(picker, WindowNative.GetWindowHandle(App.Current.GetMainWindow()));
        return await picker.PickSaveFileAsync().AsTask(cancellationToken?.Token ?? CancellationToken.None);
    }

    /// <summary>
    /// Each CSV header's resource ID with its text in the current language.
    /// </summary>
    public static List<StrResItem> GetCallNContactsStrResItemList()
    {
        return ConstValues.CSVHeadersList.Select(id => new StrResItem { ResId = id, Text = id.GetLocalized() }).ToList();
    }
}
