/*
 * Native sync settings for one item type: enabled and all-checked flags, a target folder pointer,
 * a direction, and two folder arrays, each passed as a count followed by a pointer.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncItemWrapper
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool bEnabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool bAllChecked;
        public nint targetFolder;
        [MarshalAs(UnmanagedType.I4)]
        public int syncDirection;
        [MarshalAs(UnmanagedType.I4)]
        public int nOutlookFolders;
        public nint arrOutlookFolders;
        [MarshalAs(UnmanagedType.I4)]
        public int nSelectedFolders;
        public nint arrSelectedFolders;
    }
}
