/*
 * Snapshot of the latest Outlook sync state: per-type enabled flags for contacts, calendar and
 * tasks, a to-do support flag, the connected device name, and several sync times.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct LastestSyncStatus
    {
        /// <summary>
        /// Every flag here is marshaled as a single byte.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool bContactEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool bCalendarEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool bTaskEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool bToDoSupport;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string connectedDeviceName;
        /// <summary>
        /// Times are kept as plain strings, and nothing here parses them.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string syncHistoryTime;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lastContactSyncTime;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lastCalendarSyncTime;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lastTaskSyncTime;
    }
}
