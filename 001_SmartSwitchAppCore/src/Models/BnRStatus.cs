/*
 * Backup-and-restore notification kinds numbered implicitly in declaration order: None is 0,
 * Failed is 3 and BnRStartProgress is 19, and inserting a member shifts every later value.
 */
namespace SmartSwitchApp.Core.Models;

public enum BnRStatus
{
    None,
    BackupCompleted,
    RestoreCompleted,
    Failed,
    BnRDeviceJob,
    BnRProgressChanged,
    FileNameListingChanged,
    FileNameJobChanged,
    GetSupportedItems,
    BnRTimeLeft,
    BnRItemStatusInfo,
    PopupFailedEvent,
    PopupEventArrived,
    BackupCompletedWithBackupHistory,
    ThumbnailLoaded,
    CheckInstallIOSApp,
    RestoreAlertPopup,
    LoadCSVFileInfo,
    SaveCSVFileEvent,
    BnRStartProgress
}
