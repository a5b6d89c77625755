/*
 * Declares integer codes used by backup and restore: history add results, alert popups, app kinds,
 * backup data formats, overall and per-item status, and backup types.
 */
namespace SmartSwitchApp.Core.Models
{
    public enum AddBackupHistoryStatus
    {
        Successfully = 0,
        ErrorDuplicate = 1,
        ErrorNoData = 2,
        Error = 3
    }

    public enum AlertPopupType
    {
        Alert_None = 0,
        Alert_NoData_Line = 1,
        Alert_NoData_WhatsApp = 2,
        Alert_DataExpired_Line = 3
    }

    public enum AppType
    {
        QuavilorApp = 0,
        ThirdPartyApp = 1,
        AdaptiveApp = 2,
        Play_APK = 3
    }

    public enum BackupDataType
    {
        DATA_TYPE_OLD = 0,
        DATA_TYPE_SSM = 1,
        DATA_TYPE_APPLE = 2
    }

    /// <summary>
    /// None is 0, so a default value means no status rather than AllGood.
    /// </summary>
    public enum BackupStatusType
    {
        None = 0,
        AllGood = 1,
        NotAllGood = 2,
        AllBad = 3
    }

    public enum BackupType
    {
        Normal = 0,
        Encrypt = 1,
        TwoPhone = 2
    }

    /// <summary>
    /// Values are explicit and contiguous from 0, so a raw int maps to a member only when it lies
    /// between 0 and 19.
    /// </summary>
    public enum BnRItemStatus
    {
        STATUS_SYNC = 0,
        STATUS_SUCCESS = 1,
        STATUS_PARTIAL_SUCCESS = 2,
        STATUS_FAIL = 3,
        STATUS_FAIL_DIM = 4,
        STATUS_NODATA = 5,
        STATUS_USER_CANCEL = 6,
        STATUS_COMPUTER_ERROR_LOAD = 7,
        STATUS_COMPUTER_ERROR_SAVE = 8,
        STATUS_COMPUTER_ERROR_UNKNOWN = 9,
        STATUS_DEVICE_MEMORYFULL = 10,
        STATUS_LOCAL_MEMORYFULL = 11,
        STATUS_PARTIAL_SUCCESS_MAXCOUNT = 12,
        STATUS_PARTIAL_SUCCESS_MEMORYFULL = 13,
        STATUS_DEVICE_ERROR_OBEX = 14,
        STATUS_DEVICE_ERROR_TIMEOUT = 15,
        STATUS_DEVICE_ERROR_INCOMINGCALL = 16,
        STATUS_DEVCIE_ERROR_NO_APP = 17,
        STATUS_DEVICE_ERROR_SYNCING_STATE = 18,
        /// <summary>
        /// STATUS_END is 19, one past the last real status at 18, so it equals the count of the
        /// members before it.
        /// </summary>
        STATUS_END = 19
    }
}
