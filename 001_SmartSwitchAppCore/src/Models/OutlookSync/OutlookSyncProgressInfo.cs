/*
 * Progress of a running Outlook sync: item type, percent as a double, sync direction, an optional
 * device name, and a first-calendar-group flag.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct OutlookSyncProgressInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int type;
        [MarshalAs(UnmanagedType.R8)]
        public double percent;
        [MarshalAs(UnmanagedType.I4)]
        public int syncDirection;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? deviceName;
        [MarshalAs(UnmanagedType.I1)]
        public bool bFirstCalendarGroupProgress;
    }
}
