/*
 * Mass-deletion notice from native code: an int item type and a provider name.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncMassDeletionWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int type;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string strProvider;
    }
}
