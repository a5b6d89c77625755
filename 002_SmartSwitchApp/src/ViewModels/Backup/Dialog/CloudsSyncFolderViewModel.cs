/*
 * Backs a dialog that shows a backup folder path and lets the user pick a different one.
 * ChangeFolderLocation opens a folder picker tied to the main window's handle on a background
 * task. It passes the chosen path back through the DispatcherQueue given at construction, so the
 * bound property changes on that queue's thread.
 */
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Models;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace SmartSwitchApp.ViewModels.Backup.Dialog
{
    public class CloudsSyncFolderViewModel : ViewModelBase
    {
        private readonly DispatcherQueue _queue;
        private string _backupFolderLocationLink;
        public string BackupFolderLocationLink
        {
            get => _backupFolderLocationLink;
            set => SetProperty(ref _backupFolderLocationLink, value);
        }
        public CloudsSyncFolderViewModel(DispatcherQueue queue, string backupFolderLink) 
        {
            _queue = queue;
            BackupFolderLocationLink = backupFolderLink;
        }

        public void ChangeFolderLocation() 
        {
            // The task is discarded, so exceptions from the picker are not observed by the caller.
            _ = Task.Run(async () =>
            {
                nint hwnd = WindowNative.GetWindowHandle((App.Current.GetMainWindow() as AppShell));
                var folderPicker = new FolderPicker();
                // Desktop WinUI apps must associate the picker with a window handle before showing
                // it.
                InitializeWithWindow.Initialize(folderPicker, hwnd);
                // The picker needs at least one filter entry; "*" allows any.
                folderPicker.FileTypeFilter.Add("*");
               
                var folder = await folderPicker.PickSingleFolderAsync();
                // Cancelling returns null and leaves the current path unchanged.
                if (folder != null) 
                {
                    _queue.TryEnqueue(() =>
                    {
                        BackupFolderLocationLink = folder.Path;
                    });
                }
            });
        }
      
        public override void OnNavigatedTo(object parameter)
        {
        }

        public override void OnNavigatedFrom()
        {
        }
    }
}
