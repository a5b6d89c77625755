/*
 * Outcome for one synced store: store type as an int, an unsigned error code, and the completion
 * time as text.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct OutlookSyncResult
    {
        [MarshalAs(UnmanagedType.I4)]
        public int storeType;
        [MarshalAs(UnmanagedType.U4)]
        public uint syncError;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string completeTime;
    }
}
