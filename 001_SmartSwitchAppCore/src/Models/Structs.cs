/*
 * Declares the data shapes passed between managed code and a native library: progress, app, backup
 * result, folder and conflict records, plus a preference class. Most types use sequential layout
 * with Unicode strings, so field order and each MarshalAs attribute fix the byte offsets the
 * native side reads. Reordering, adding or retyping a field moves every later offset.
 * Variable-length lists travel as an IntPtr with a separate count, and the marshaler copies that
 * address without reading the elements. Nested structs are stored inline, so an outer struct's
 * size grows with them.
 */
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.FUS.FUSIPCServer.Commands;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    #region Response

    #region FUS
    /// <summary>
    /// Each I4 field is a 4-byte int, while Cleanning, marked I1, takes one byte, so the native
    /// flag must be a one-byte bool. Under the Unicode CharSet, FileName is a pointer to a UTF-16
    /// string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FUSProgressInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string FileName;  // Current File name
        [MarshalAs(UnmanagedType.I4)] public int Percent;          // Current file downloading progress
        [MarshalAs(UnmanagedType.I4)] public int TotalPercent;     // Total progress
        [MarshalAs(UnmanagedType.I4)] public int Remain;           // Remaining number of the file to download
        [MarshalAs(UnmanagedType.I4)] public int TotalCount;       // Total number of file to downloadn
        [MarshalAs(UnmanagedType.I1)] public bool Cleanning;      // during cleanning
    }
    #endregion

    #region Device
    // 0: OnLoadSupportCategories
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LoadSupportCategoriesResult
    {
        /// <summary>
        /// UnmanagedType.Bool is the 4-byte Win32 BOOL, unlike the one-byte I1 used elsewhere; any
        /// nonzero value reads as true.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool Success;
    }

    /// <summary>
    /// Holds exactly one pointer-sized field, so in native memory it takes the same space as a bare
    /// string pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BasicString
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string Data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ApkListWrapper
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string ApkName;
        [MarshalAs(UnmanagedType.LPTStr)] public string ApkPkgName;
        [MarshalAs(UnmanagedType.LPTStr)] public string BaseApkFileName;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppDataFileName;
        [MarshalAs(UnmanagedType.I8)] public long Size;
        [MarshalAs(UnmanagedType.I4)] public int VersionCode;
        [MarshalAs(UnmanagedType.I8)] public long codeSize;
        [MarshalAs(UnmanagedType.I1)] public bool HasBootAction;
        [MarshalAs(UnmanagedType.I1)] public bool IsDenyList;
        [MarshalAs(UnmanagedType.I1)] public bool AllowBackup;
        [MarshalAs(UnmanagedType.LPTStr)] public string InstPkgName;
        [MarshalAs(UnmanagedType.LPTStr)] public string Path;
        [MarshalAs(UnmanagedType.LPTStr)] public string VersionName;
        [MarshalAs(UnmanagedType.I8)] public long LastTimeUsed;
        [MarshalAs(UnmanagedType.I8)] public long DataSize;
        [MarshalAs(UnmanagedType.I8)] public long AsyncDataSize;
        [MarshalAs(UnmanagedType.I1)] public bool Selected;
        [MarshalAs(UnmanagedType.I1)] public bool IsSupportChatHistory;
        /// <summary>
        /// A raw address paired with countOfObbFiles; the marshaler copies the address but not the
        /// elements it points to.
        /// </summary>
        public IntPtr pOBBFiles;
        [MarshalAs(UnmanagedType.I4)] public int countOfObbFiles;
        /// <summary>
        /// Each split and dependency field is a single string beside a count, so the marshaler
        /// converts one string only, and several entries would have to be encoded inside it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)] public string splitFiles;
        [MarshalAs(UnmanagedType.I4)] public int countOfSplitFiles;
        [MarshalAs(UnmanagedType.LPTStr)] public string splitFileNames;
        [MarshalAs(UnmanagedType.I4)] public int countOfSplitfileNames;
        [MarshalAs(UnmanagedType.LPTStr)] public string dependencyFiles;
        [MarshalAs(UnmanagedType.I4)] public int countOfDependencyFiles;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AdaptiveItem
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string Type;
        [MarshalAs(UnmanagedType.LPTStr)] public string Name;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppName;
        [MarshalAs(UnmanagedType.LPTStr)] public string PackageName;
        /// <summary>
        /// These private fields are still marshaled and still take space in the sequential layout,
        /// so removing them would shift CategoryIconPath and the fields after it. Unattributed
        /// bools such as IsSupport default to the 4-byte BOOL form.
        /// </summary>
        private ulong DataSize;
        private ulong ApkSize;
        private ulong BackupExpSize;
        private int Count;
        [MarshalAs(UnmanagedType.LPTStr)] public string CategoryIconPath;
        private bool IsSupport;
        private bool IsSelected;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct IsAppInfo
    {
        [MarshalAs(UnmanagedType.I1)] public bool HasBootAction;
        [MarshalAs(UnmanagedType.I1)] public bool IsDenyList;

        /// <summary>
        /// Here the count comes before the pointer, the reverse of BigFolderWrapper, and field
        /// order must match the native declaration exactly.
        /// </summary>
        public int CountOfIsAppListFileInfoArray;
        public IntPtr IsAppListFileInfoArray;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct IsAppWrapper
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string AppPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppDataPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppExternalDataPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppMediaPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string ApkPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string ObbPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string ApkNameFolderPath;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppDataRestorePath;
        [MarshalAs(UnmanagedType.LPTStr)] public string SplitTempFilePath;

        public int CountOfIsAppInfoArray;
        public IntPtr IsAppInfoArray;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct IntArray
    {
        /// <summary>
        /// Count precedes Elems. Elems is copied as a bare address, so reading the elements behind
        /// it is up to the caller.
        /// </summary>
        public int Count;
        public IntPtr Elems;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ApplicationWrapper
    {
        /// <summary>
        /// I4 forces the AppType enum to 4 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public AppType AppType;
        public BnRTypes.ItemType ItemType;
        [MarshalAs(UnmanagedType.LPTStr)] public string AppName;
        [MarshalAs(UnmanagedType.LPTStr)] public string IconPath;
        public int Count;
        public ulong Size;
        [MarshalAs(UnmanagedType.I1)] public bool Enabled;        // this value indicates that kies can backup item or not( if kies can backup item then true)
        [MarshalAs(UnmanagedType.LPTStr)] public string Tooltip;
        [MarshalAs(UnmanagedType.LPTStr)] public string NotSupportReason;
        public int CountOfSecureFolder;
        public IntPtr SecureFolder;
        /// <summary>
        /// IsApp, Apk and AdaptiveItem are stored inline as full structs, so every
        /// ApplicationWrapper carries all three whatever its AppType.
        /// </summary>
        public IsAppWrapper IsApp;  // This field is specified only QuavilorApp or ThirdPartyApp.
        public ApkListWrapper Apk;   // This field is specified only ThirdPartyApp or FavoriteApp.
        public AdaptiveItem AdaptiveItem;   // This field is specified only AdaptiveApp
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SessionList
    {
        [MarshalAs(UnmanagedType.U4)] public uint SessionID;
        [MarshalAs(UnmanagedType.LPTStr)] public string PhoneNumber;
        public IntPtr pMessageList;
        [MarshalAs(UnmanagedType.I4)] public int MessageListCount;
        public ulong ThreadId;
        public int MessageCnt;
        /// <summary>
        /// With no MarshalAs, this bool marshals as a 4-byte BOOL, while ThreadId, a ulong, is
        /// 8-byte aligned.
        /// </summary>
        public bool AutoUpdateEnabled; 
    }
    #endregion

    #region ETC
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class PreferenceSetting
    {
        /// <summary>
        /// The preferences the window edits; SavePreferenceSetting hands the first six to the
        /// native side, the pre-download ones go to the update module.
        /// </summary>
        public string BackupFolderLocation { get; set; } = "";
        public bool EncryptBackupData { get; set; }
        public bool IsShowEncryptBackupData { get; set; }
        public bool LastestSoftwarePreDownload { get; set; }
        public int EncryptedTextCase { get; set; }
        public bool Withdrawal { get; set; }
        /// <summary>
        /// This path and BackupFolderLocation start as empty strings, while LogFile, Region and the
        /// proxy strings below have no initializer and start null.
        /// </summary>
        public string TempSelectedFolderPath { get; set; } = "";
        public bool IsPredownloadTestMode { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<TargetDevice> PreDownloadTargetDevices { get; set; }

        [MarshalAs(UnmanagedType.I4)] public int LastModifiedTime;
        [MarshalAs(UnmanagedType.LPTStr)] public string LogFile;
        [MarshalAs(UnmanagedType.LPTStr)] public string Region;
        [MarshalAs(UnmanagedType.I4)] public int CopyType;
        [MarshalAs(UnmanagedType.I4)] public int Version;
        [MarshalAs(UnmanagedType.I4)] public int LocationOnStart;
        [MarshalAs(UnmanagedType.I4)] public int Language;
        [MarshalAs(UnmanagedType.I4)] public int Theme;
        [MarshalAs(UnmanagedType.I4)] public int ProxyType;
        [MarshalAs(UnmanagedType.I4)] public int NPKType;
        [MarshalAs(UnmanagedType.LPTStr)] public string ProxyPort;
        [MarshalAs(UnmanagedType.LPTStr)] public string ProxyAddress;
        [MarshalAs(UnmanagedType.LPTStr)] public string ProxyPassword;
        [MarshalAs(UnmanagedType.LPTStr)] public string ProxyId;
    }
    #endregion

    #region OutlookSync
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BigFolder
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string FolderPath;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BigFolderWrapper
    {
        /// <summary>
        /// Each pointer is followed by its own count. This pointer-then-count order is the reverse
        /// of IsAppInfo and IntArray, and the native struct must use the same order.
        /// </summary>
        public IntPtr Images;
        public int CountOfImages;
        public IntPtr Audio;
        public int CountOfAudio;
        public IntPtr Videos;
        public int CountOfVideos;
        public IntPtr DocFiles;
        public int CountOfDocFiles;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ConflictData
    {
        /// <summary>
        /// Three string pointers, each converted from UTF-16; a null field marshals as a null
        /// pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)] public string FolderName;
        [MarshalAs(UnmanagedType.LPTStr)] public string Subject;
        [MarshalAs(UnmanagedType.LPTStr)] public string backupTime;
    }
    #endregion
    #endregion

    #region Requests
    /// <summary>
    /// No CharSet is set, so the default Ansi applies to any string marshaling in this layout,
    /// unlike the Unicode structs around it. Arg is stored inline by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BnRDeviceJobInfo
    {
        public DeviceJobArgs Arg;
        [MarshalAs(UnmanagedType.I4)] public int TypeTask;
        [MarshalAs(UnmanagedType.I4)] public int TypePims;
    }

    /// <summary>
    /// With I4 on both fields, each record is two 4-byte ints, 8 bytes in all, so an array of them
    /// has an 8-byte stride.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRMediaStorageType
    {
        // category
        [MarshalAs(UnmanagedType.I4)] 
        public BnRTypes.ItemType ItemType;

        // type
        [MarshalAs(UnmanagedType.I4)] 
        public int StorageType;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRPopupFailInfo
    {
        /// <summary>
        /// Without MarshalAs, type marshals as its underlying int. Declaring PopupFailType inside
        /// the struct, after the fields, does not affect layout.
        /// </summary>
        public PopupFailType type;
        [MarshalAs(UnmanagedType.U8)]
        public ulong lackSize;
        [MarshalAs(UnmanagedType.LPTStr)] public string strMessage;
        public enum PopupFailType
        {
            None = 0,
            FailedByAsyncWorking = 1,
            FailedByFullMemory = 2,
            FailedByUnplug = 3,
            FailedExcludeItem = 4,
            FailedByCancelBackup = 5,
            FailedByCancelRestore = 6
        }
    }
    #endregion

    #region  etc
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BackupItemResult
    {
        /// <summary>
        /// On a 64-bit process with default packing, the four ints fill offsets 0 to 15, fileSize
        /// sits at 16 and the string pointer at 24. error sits at 32, the three one-byte bools at
        /// 36, 37 and 38, then one padding byte, so nMessagePeriodType lands at 40. That gives 44
        /// bytes, rounded up to 48 for 8-byte alignment. Changing any I1 to a 4-byte bool moves
        /// that last offset.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int itemType;
        [MarshalAs(UnmanagedType.I4)] public int itemCategory;
        [MarshalAs(UnmanagedType.I4)] public int bnrStatus;
        [MarshalAs(UnmanagedType.I4)] public int nItemCount;
        [MarshalAs(UnmanagedType.U8)] public ulong fileSize;
        [MarshalAs(UnmanagedType.LPTStr)] public string strErrorCode;

        [MarshalAs(UnmanagedType.I4)] public int error;
        [MarshalAs(UnmanagedType.I1)] public bool bPartialSuccess;
        [MarshalAs(UnmanagedType.I1)] public bool messagesNotTransfer;

        [MarshalAs(UnmanagedType.I1)] public bool bIncludeIWorkData;

        [MarshalAs(UnmanagedType.I4)] public int nMessagePeriodType;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRItemStatusInfo
    {
        /// <summary>
        /// isMultimediaType is one byte, so, as in BackupItemResult, padding follows it to keep
        /// restoreDataType 4-byte aligned.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int bnrActionType;
        [MarshalAs(UnmanagedType.I4)] public int nCurrentItemCountDisplay;
        [MarshalAs(UnmanagedType.I4)] public int nTotalItemCountDisplay;
        [MarshalAs(UnmanagedType.LPTStr)] public string strResID;
        [MarshalAs(UnmanagedType.LPTStr)] public string strCurrentFileNameTransfer;
        [MarshalAs(UnmanagedType.I4)] public int itemType;
        [MarshalAs(UnmanagedType.I1)] public bool isMultimediaType;
        [MarshalAs(UnmanagedType.I4)] public int restoreDataType;
    }
    #endregion
}
