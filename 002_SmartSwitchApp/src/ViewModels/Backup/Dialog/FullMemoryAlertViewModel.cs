/*
 * Backs the alert shown when storage is full and lets the user choose another backup folder.
 * SelectFolder_Click opens the shared folder picker on a background task and rejects folders that
 * lie under a listed cloud-sync folder or that fail CloudsSyncFoldersUtil.HasPermission. It logs
 * the decision and posts an accepted path to the DispatcherQueue given at construction.
 */
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Models;
using SmartSwitchApp.Utils;
using Windows.Storage;

namespace SmartSwitchApp.ViewModels.Backup.Dialog
{
    public class FullMemoryAlertViewModel : ViewModelBase
    {
        private readonly DispatcherQueue _queue;
        private string _backupFolderLocationLink;
        public string BackupFolderLocationLink
        {
            get => _backupFolderLocationLink;
            set => SetProperty(ref _backupFolderLocationLink, value);
        }
        public FullMemoryAlertViewModel(DispatcherQueue queue, string backupFolderLink) 
        {
            _queue = queue;
            BackupFolderLocationLink = backupFolderLink;
        }

        public void SelectFolder_Click()
        {

            _ = Task.Run(async () =>
            {
                var folder = await CommonLogicsUtil.OpenFolderPicker();
                if (folder != null)
                {

                    // This is a prefix match: a folder counts as synced when its path starts with
                    // any listed sync folder path, which includes subfolders at any depth.
                    bool isOneDrive = CloudsSyncFoldersUtil.GetListFolder().Any(path => folder.Path.StartsWith(path));
                    bool hasPermission = CloudsSyncFoldersUtil.HasPermission(folder.Path);
                    Logger.Instance.LogMessage($"Folder Path: {folder.Path}, isOneDrive: {isOneDrive}, hasPermission: {hasPermission}");

                    // A rejected folder is dropped with only the log line to show for it, and the
                    // displayed path stays as before.
                    if (!isOneDrive && hasPermission)
                    {
                        _queue.TryEnqueue(() =>
                        {
                            BackupFolderLocationLink = folder.Path;
                        });
                    }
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
