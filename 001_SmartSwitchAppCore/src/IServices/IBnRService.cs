/*
 * Declares the backup and restore service contract: settable callback properties through which the
 * service reports progress, results, popups and loaded data, plus methods that initialize, stop,
 * prepare and run backup or restore jobs. Most methods return void, so anything they produce can
 * reach a caller only through shared state or these callbacks, which a caller assigns before
 * starting work. Backup and restore are each split into a Before step that takes every selection
 * and returns a bool, and a Start step with no arguments. Calling Before and then Start is
 * therefore the only way this interface offers to supply selections.
 */
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.IServices
{
    public interface IBnRService : IDependencyInjection
    {
        Action<object> OnSupportCategoryLoaded { get; set; }
        Action<List<BackupItemResult>> OnBackupCompleted { get; set; }
        Action<object> OnRestoreCompleted { get; set; }
        Action OnFailed { get; set; }
        Action<object> OnPopupFailedEvent { get; set; }
        Action<double> OnBnRProgressEvent { get; set; }
        Action<FileNameJobChangedInfo> OnBnRFilenameChangedEvent { get; set; }
        Action<FileNameListingChangedInfo> OnBnRLoadingEvent { get; set; }
        Action<int, object> OnBnRCategoryLoadedEvent { get; set; }
        Action<object> OnThumbnailLoaded { get; set; }
        Action<ulong> OnBnRRemainingTime { get; set; }
        Action<BnRItemStatusInfo> OnBnRItemProgress { get; set; }
        Action<object> OnBnRBackupResultInfoEvent { get; set; }
        Action<object> OnFillBackupCategoryDataEvent { get; set; }
        Action<object> OnLoadManualFileInfoEvent { get; set; }
        Action<object> OnAddBackupHistoryInFolderEvent { get; set; }
        Action<object> OnBackupCompletedWithBackupHistoryEvent { get; set; }
        Action<BnRPopupInfo> OnPopupEventArrived { get; set; }
        Action<object> OnCheckInstallIOSApp { get; set; }
        Action<object> OnRestoreAlertPopup { get; set; }
        Action<BnRCSVFileInfo> OnLoadCSVFile { get; set; }
        Action<bool> OnSaveCSVFileEvent { get; set; }
        Action<int> OnBnRStartEvent { get; set; }

        void InitBnRService();
        void StopBnRService(bool destroy);
        void GetSupportCategories();
        string LoadSupportFiles4FindFile();
        /// <summary>
        /// Each array comes with its own count argument instead of relying on the array length, a
        /// convention common in native interop calls. Nothing in the signature ties a count to its
        /// array, so keep each count equal to the number of elements meant to be read.
        /// strWatchBackupIds is a single string, not an array.
        /// </summary>
        bool BeforeStartBackup(string backupPath, BnRSelectedItem[] selectedItems, int countOfSelectedItems, int contactSaveType, MessagePeriodsItem period, SFile[] files, int countOfFiles, BnRMediaStorageType[] mediaStorageTypes, int countOfMediaStorageTypes, ApkListWrapper[] apks, int countOfApk, SecurefolderCategoryItem[] secureFolderCategories, int countOfSecurefolderCategories, AdaptiveItem[] AdaptiveItems, int countOfAdaptiveItem, string strWatchBackupIds);
        string StartBackup();
        /// <summary>
        /// Uses the same array-plus-count convention as BeforeStartBackup, across eight arrays;
        /// adaptiveApps and selectedAppIDs arrive as plain strings instead of arrays.
        /// </summary>
        bool BeforeStartRestore(string backupPath, int[] selectedCategories, int countOfSelectedCategories, int[] supportedItems, int countOfSupportedItems, SContactItem[] contactAccounts, int countOfContactAccounts, MessagePeriodsItem period, int[] quavilorApps, int countOfQuavilorApps, string adaptiveApps, string selectedAppIDs, string strWatchBackupIds, int[] subSettingsSelected, int countOfSubSettings, SFile[] files, int countOfFiles, int[] selectedOriginalCategories, int countOfSelectedOriginalCategories, bool isOneFile, SManualRestoreInfo manuallyItem, CSVMappingSetting[] csvMapSettings, int countOfCSVMapSettings);
        void StartRestore();
        void BnRCancel();
        void LoadBnRCategoryData(int category);
        void LoadThumbnail(string type, IsAppListFileInfo[] info, int countOfInfo, string targetPath);
        void GetBackupResultInfo(BnRResultType type);
        void LoadBackupDataList();
        int FillBackupCategoryData(string folderPath);
        BnRTypes.ItemType GetRepresentativeType(BnRTypes.ItemType itemType);
        BnRTypes.BnRCategory GetBnRItemCategory(BnRTypes.ItemType type);
        /// <summary>
        /// Returns the UI item type and also writes a resource ID into strResourceID through the
        /// ref parameter, so the caller's string variable may change.
        /// </summary>
        BnRTypes.ItemType ConvertBnRItemToUIItem(BnRTypes.ItemType itemType, int dataType, ref string strResourceID);
        void LoadManualFileInfo(string filePath);
        void AddBackupHistoryInFolder(string filePath);
        void SetMapResourceTemp(StringStringKey[] mapResources, int countOfResources);
        void SetRestoreSelectionHandler();
        int CheckWhatsApp(string folderPath);
        int GetAppleCountLockedMemo(string folderPath);
        int GetAppleCountVideoMemo(string folderPath);
        void HoldBnRService();
        void RestartBnRService();
        /// <summary>
        /// SetFUSBnRMode and GetFUSBnRMode form a set and get pair for one flag.
        /// </summary>
        void SetFUSBnRMode(bool bEnable);
        bool GetFUSBnRMode();
        void SkipSecureFolder();
        void SendPcBnRDone();
        void ResetEventAndContinue();
        void LoadAllCategories();
        /// <summary>
        /// The history comes back as an ObservableCollection, which raises change notifications
        /// when items are added or removed.
        /// </summary>
        ObservableCollection<BackupDataItem> GetBackupDataHistory();
        void DeleteBackupFile(object listBackupInfo);
        void ChangeBackupFolderPath(string folderPath);
        void SaveCSVFile(string backupFilePath, string targetPath, StrResItem[] list, int listSize);
        void RemoveBackupDataItem(List<BackupInfo> items);
    }
}
