/*
 * Native record of a sync conflict: item type, device name, a PC-to-device one-way flag, and three
 * field sets, each a count plus a pointer.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncConflictDataWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int type;        // SyncItemType
        [MarshalAs(UnmanagedType.LPTStr)]
        public string deviceName;
        [MarshalAs(UnmanagedType.I1)]
        public bool bPCtoDeviceOnewaySync;
        /// <summary>
        /// The three wrappers are embedded by value, so each one's count and pointer sit inline in
        /// this struct.
        /// </summary>
        public SyncItemFieldsWrapper fields;
        public SyncItemFieldsWrapper sourceData;
        public SyncItemFieldsWrapper targetData;
    }
}
