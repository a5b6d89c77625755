/*
 * Declares native entry points for syncing with Outlook, plus the Cdecl delegates the library
 * calls for status updates, popups and folder item lists. InitOutlookSupporter registers both
 * long-lived handlers along with the text resources. Those delegates must stay referenced in
 * managed code until the library no longer calls them. Most other calls either take no arguments
 * or pass a SyncUIStatusWrapper struct by value.
 */
using System;
using System.Runtime.InteropServices;

using SmartSwitchApp.Core.Models.OutlookSync;

namespace SmartSwitchApp.Core.Helpers
{
    internal class OutlookSyncHelper
    {
        /// <summary>
        /// Handles the OutlookSync event on received.
        /// </summary>
        /// <param name="status">The status to report.<see cref="OutlookSyncStatus"/></param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnOutlookSyncStatus(OutlookSyncStatus status, nint arg, nint arg2);

        /// <summary>
        /// Handles the OutlookSync event popup request.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int OnPopupRequest(OutlookSyncPopupType type, nint arg, nint arg2);

        /// <summary>
        /// Receives a pointer to the items and a size value used to read them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnGetOutlookFolderItemList(nint items, int itemSize);

        /// <summary>
        /// The resource array is copied in with its count, and both handlers are stored natively,
        /// so keep them referenced.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitOutlookSupporter")]
        internal static extern void InitOutlookSupporter(OnOutlookSyncStatus statusHandler, OnPopupRequest popupHandler, SyncTextResource[] textResources, int numOfresources);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StopOutlookSupporter")]
        internal static extern void StopOutlookSupporter();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "UpdateSyncDeviceInfo")]
        internal static extern void UpdateSyncDeviceInfo();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitOutlookFolders")]
        internal static extern void InitOutlookFolders();

        /// <summary>
        /// The callback only needs to live until the library has delivered the list for the given
        /// type.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetOutlookFolderItemList")]
        internal static extern void GetOutlookFolderItemList(int type, OnGetOutlookFolderItemList callback);

        /// <summary>
        /// These three calls copy the status struct for the call, so later managed changes to it do
        /// not reach native code.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "ReloadOutlookFolders")]
        internal static extern void ReloadOutlookFolders(SyncUIStatusWrapper status);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StartOutlookSync")]
        internal static extern void StartOutlookSync(SyncUIStatusWrapper status);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SaveSyncUISetting")]
        internal static extern void SaveSyncUISetting(SyncUIStatusWrapper status);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "CancelOutlookSync")]
        internal static extern void CancelOutlookSync();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "CompleteOutlookSync")]
        internal static extern void CompleteOutlookSync();

        /// <summary>
        /// A null filter marshals as a null pointer; on Windows LPTStr is UTF-16.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "ResetSyncHistory")]
        internal static extern void ResetSyncHistory([MarshalAs(UnmanagedType.LPTStr)] string? filter);

        /// <summary>
        /// Read as a 4-byte BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SetArmArchitecture")]
        internal static extern void SetArmArchitecture(bool bArmPC);
    }
}
