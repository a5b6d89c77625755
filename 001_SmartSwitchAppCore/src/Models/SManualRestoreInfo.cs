/*
 * One manual-restore entry from native code: path, name, saved time as text, and an int item type.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    public struct SManualRestoreInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Path;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string SavedTime;
        [MarshalAs(UnmanagedType.I4)]
        public int ItemType;
    }
}
