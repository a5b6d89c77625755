/*
 * Popups that the Outlook sync screen can raise; None means no popup is shown.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    /// <summary>
    /// OutlookSync Popup 종류
    /// </summary>
    public enum OutlookSyncPopupType : int
    {
        /// <summary>
        /// Because None is pinned at 0, the members cross as ints 0 through 9, with
        /// SelectionFolderGuide at 9.
        /// </summary>
        None = 0,
        OutlookNotInstalled,
        SyncDuplication,
        SyncMassDeletion,
        GetOutlookFolderFail,
        DisconnectedWhenSyncing,
        DeviceRestoreState,
        OutlookFolderLoadFailed,
        UndefinedError,
        SelectionFolderGuide,
    }
}
