/*
 * Declares the managed entry points into the native SmartSwitch library for backup and restore,
 * plus the callback delegate types the library calls back through. Strings go in as
 * null-terminated UTF-16. BStr returns are copied into managed strings, and the marshaller then
 * frees the native BSTR. Each array parameter travels as a bare pointer next to an explicit count,
 * so the count has to match the array length. Delegates handed to the library are kept alive by
 * the marshaller only for the length of the call. Any delegate the library keeps and calls later
 * must be held in a managed field, or the garbage collector may reclaim it.
 */
using System.Runtime.InteropServices;

using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Core.Helpers
{
    internal class BnRHelper
    {
        /// <summary>
        /// Cdecl callback; the two nint arguments are raw native values whose meaning depends on
        /// the status and must be read with Marshal.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnBnRStatus(BnRStatus status, nint arg1, nint arg2);

        /// <summary>
        /// Hold a reference to the passed delegate for as long as the library may raise status
        /// events through it.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitBnRSupporter")]
        internal static extern void InitBnRSupporter(OnBnRStatus bnrStatus);

        /// <summary>
        /// A plain bool parameter marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StopBnRSupporter")]
        internal static extern void StopBnRSupporter(bool destroy);

        /// <summary>
        /// Each array is paired with the count that follows it. Struct arrays are copied in, so
        /// native changes to non-blittable elements are not copied back. The bool result is read as
        /// a 4-byte BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "BeforeStartBackup")]
        internal static extern bool BeforeStartBackup(
            [MarshalAs(UnmanagedType.LPWStr)] string backupPath,
            BnRSelectedItem[] selectedItems,
            int countOfSelectedItems,
            int contactSaveType,
            MessagePeriodsItem period,
            SFile[] files,
            int countOfFiles,
            BnRMediaStorageType[] mediaStorageTypes,
            int countOfMediaStorageTypes,
            ApkListWrapper[] apks,
            int countOfApk,
            SecurefolderCategoryItem[] secureFolderCategories,
            int countOfSecurefolderCategories,
            AdaptiveItem[] AdaptiveItems,
            int countOfAdaptiveItem,
            [MarshalAs(UnmanagedType.LPWStr)] string strWatchBackupIds);

        /// <summary>
        /// The BSTR result is converted to a managed string and then freed by the marshaller.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StartBackup")]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string StartBackup();

        /// <summary>
        /// Same pairing rule as BeforeStartBackup: every array is followed by its count, and the
        /// structs passed by value are copied for the call.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "BeforeStartRestore")]
        internal static extern bool BeforeStartRestore(
            [MarshalAs(UnmanagedType.LPWStr)] string backupPath,
            int[] selectedCategories,
            int countOfSelectedCategories,
            int[] supportedItems,
            int countOfSupportedItems,
            SContactItem[] contactAccounts,
            int countOfContactAccounts,
            MessagePeriodsItem period,
            int[] quavilorApps,
            int countOfQuavilorApps,
            [MarshalAs(UnmanagedType.LPWStr)] string adaptiveApps,
            [MarshalAs(UnmanagedType.LPWStr)] string selectedAppIDs,
            [MarshalAs(UnmanagedType.LPWStr)] string strWatchBackupIds,
            int[] subSettingsSelected,
            int countOfSubSettings,
            SFile[] files,
            int countOfFiles,
            int[] selectedOriginalCategories,
            int countOfSelectedOriginalCategories,
            bool isOneFile,
            SManualRestoreInfo manuallyItem,
            CSVMappingSetting[] csvMapSettings,
            int countOfCSVMapSettings);

        /// <summary>
        /// Takes no arguments; it uses only what native state already holds.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StartRestore")]
        internal static extern void StartRestore();

        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome reaches managed code only through
        /// the registered callbacks.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "BnRCancel")]
        internal static extern void BnRCancel();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetSupportCategories")]
        internal static extern void GetSupportCategories();

        /// <summary>
        /// Receives the category id and a native pointer plus a size value that the handler uses to
        /// read the items with Marshal.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnBnRCategoryDataLoaded(int category, nint items, int itemSize);


        /// <summary>
        /// The callback must stay referenced until the library has finished calling it.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadBnRCategoryData")]
        public static extern void LoadBnRCategoryData(int category, OnBnRCategoryDataLoaded callback);

        /// <summary>
        /// The info array is copied in with its count; both strings marshal as UTF-16.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadThumbnail")]
        public static extern void LoadThumbnail([MarshalAs(UnmanagedType.LPWStr)] string type, IsAppListFileInfo[] info, int countOfInfo, [MarshalAs(UnmanagedType.LPWStr)] string targetPath);


        /// <summary>
        /// Same shape as the category callback, keyed by result type instead of category.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnBnRBackupResultInfo(BnRResultType type, nint items, int itemSize);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetBackupResultInfo")]
        public static extern void GetBackupResultInfo(BnRResultType type, OnBnRBackupResultInfo callback);


        /// <summary>
        /// Takes a folder pointer, an item pointer and an item count, all to be read with Marshal.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnBnRFolderStatus(nint folder, nint items, int itemsCount);

        /// <summary>
        /// The list array is passed with its size; the two paths are UTF-16 strings.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SaveCSVFile")]
        public static extern void SaveCSVFile([MarshalAs(UnmanagedType.LPWStr)] string backupFilePath, [MarshalAs(UnmanagedType.LPWStr)] string targetPath, StrResItem[] list, int listSize);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadBackupDataList")]
        public static extern void LoadBackupDataList();

        /// <summary>
        /// Returns the native int unchanged; its meaning is defined on the native side.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "FillBackupData")]
        public static extern int FillBackupData([MarshalAs(UnmanagedType.LPWStr)] string backupPath);

        /// <summary>
        /// Returns a managed copy of a BSTR that the marshaller then frees.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadSupportFiles4FindFile")]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string LoadSupportFiles4FindFile();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadManualFileInfo")]
        public static extern void LoadManualFileInfo([MarshalAs(UnmanagedType.LPWStr)] string filePath);



        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "AddBackupHistoryInFolder")]
        public static extern void AddBackupHistoryInFolder([MarshalAs(UnmanagedType.LPWStr)] string filePath);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SetMapResourceTemp")]
        public static extern void SetMapResourceTemp(StringStringKey[] mapResources, int countOfResources);

        /// <summary>
        /// Takes a type code, a data pointer and an item pointer with a size; all pointers are raw
        /// native memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnRestoreSelectionCallback(int type, nint data, nint items, int size);

        /// <summary>
        /// Registers a handler the library can call later, so the delegate must be kept referenced
        /// while it is registered.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SetRestoreSelectionHandler")]
        public static extern void SetRestoreSelectionHandler(OnRestoreSelectionCallback handler);

        /// <summary>
        /// Returns a native int count or code for the given folder; these three folder queries all
        /// share the same shape.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "CheckWhatsApp")]
        public static extern int CheckWhatsApp([MarshalAs(UnmanagedType.LPWStr)] string folderPath);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetAppleCountLockedMemo")]
        public static extern int GetAppleCountLockedMemo([MarshalAs(UnmanagedType.LPWStr)] string folderPath);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetAppleCountVideoMemo")]
        public static extern int GetAppleCountVideoMemo([MarshalAs(UnmanagedType.LPWStr)] string folderPath);

        /// <summary>
        /// This group of calls takes no arguments and returns nothing, so outcomes surface only
        /// through the callbacks.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "HoldBnRService")]
        internal static extern void HoldBnRService();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RestartBnRService")]
        internal static extern void RestartBnRService();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SkipSecureFolder")]
        internal static extern void SkipSecureFolder();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SendPcBnRDone")]
        internal static extern void SendPcBnRDone();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "ResetEventAndContinue")]
        internal static extern void ResetEventAndContinue();

        /// <summary>
        /// Same callback type as LoadBnRCategoryData, raised per category; keep the delegate
        /// referenced until loading ends.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadAllCategories")]
        internal static extern void LoadAllCategories(OnBnRCategoryDataLoaded callback);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "ChangeBackupFolderPath")]
        internal static extern void ChangeBackupFolderPath([MarshalAs(UnmanagedType.LPWStr)] string folderPath);

        /// <summary>
        /// Takes a single string; any grouping of several paths is parsed on the native side.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RemoveBackupDataItem")]
        internal static extern void RemoveBackupDataItem([MarshalAs(UnmanagedType.LPWStr)] string removePaths);
    }
}
