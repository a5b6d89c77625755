/*
 * Declares the Outlook sync contract: callbacks for UI status, folder reloads, progress,
 * completion and failures. Its methods load folders, pick an item type, start, cancel, complete
 * and hold a sync, and manage settings and history. Three hooks are Func delegates, so the service
 * can get an answer back from the handler instead of only notifying it.
 */
using SmartSwitchApp.Core.Models.OutlookSync;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.IServices
{
    public interface IOutlookSyncService : IDependencyInjection
    {
        // event
        Action<SyncServiceUIStatus> OnSyncSettingUpdateEvent { get; set; }
        Action<SyncServiceUIStatus, bool> OnOutlookFolderReLoadedEvent { get; set; }
        Action OnLastestSyncUpdatedEvent { get; set; }
        Action OnSaveSettingEvent { get; set; }
        Action OnPrevSaveSettingEvent { get; set; }
        Action<ObservableCollection<OutlookFolderInfo>> OnGetOutlookFolderItemListEvent { get; set; }
        Action<OutlookSyncProgressInfo> OnSyncProgressEvent { get; set; }
        Action<List<OutlookSyncResult>> OnSyncCompleted { get; set; }
        /// <summary>
        /// This call is synchronous: the handler's returned int is the answer to the duplicate
        /// prompt, and the invoking thread waits until the handler returns.
        /// </summary>
        Func<SyncConflictData, int> OnDuplicationPopup { get; set; }
        Func<OulookDataStoreType, string, int> OnMassDeletionPopup { get; set; }
        /// <summary>
        /// Returns Task&lt;int&gt;, so unlike the two popups above, the answer can arrive
        /// asynchronously and has to be awaited.
        /// </summary>
        Func<PopupRequestInfo, Task<int>> OnPopupRequestEvent { get; set; }
        Action<int, string> OnGetOutlookFolderFailedEvent { get; set; }

        // methods
        void InitOutlookSyncService(SyncTextResource[] resources);
        void StopOutlookSyncService();
        Task InitOutlookFolders();
        void UpdateSyncDeviceInfo();
        string GetConnectedDeviceName();
        LastestSyncStatus GetLastestSyncStatus();

        SyncServiceUIStatus GetCurrentUIStatus();

        void SetCurrentSyncItemType(SyncItemType type);

        SyncItemType GetCurrentSyncItemType();

        void GetOutlookFolderItemList(SyncItemType type);

        void ReloadOutlookFolder(SyncItemType type, SyncServiceItemInfo status, bool isRefresh = false);
        void StartOutlookSync();
        void CancelOutlookSync();
        void CompleteOutlookSync();
        void SaveUISettings();
        void SaveSyncUISetting(SyncServiceUIStatus status);
        void UpdateSyncUISetting(SyncItemType type, SyncServiceItemInfo info);
        void ResetSyncHistory(string filter);
        bool IsSyncing();
        void ResetSyncing();
        bool IsOutlookLoaded();
        void HoldOutlookSync(bool bHold);
        bool IsSupportTask();
    }
}
