/*
 * One text resource: an ID and its text, both nullable LPTStr strings.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncTextResource
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? strID;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? strText;
    }
}
