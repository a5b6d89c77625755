/*
 * Kinds of status update for the Outlook sync screen: state refreshes, folder reloads, loading
 * text and animation, progress, end of sync, and device connection.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public enum OutlookSyncStatus : int
    {
        None = 0,
        UpdateLastestSyncState,
        UpdateSyncSettings,
        OutlookFolderReLoaded,
        EnableSaveCancelButtons,
        LoadOutlookFolderFailed,
        StartLoadingText,
        StartLoadingAnimation,
        StopLoadingAnimation,
        SyncProgress,
        SyncEnd,
        DeviceConnectionState,
    }
}
