/*
 * Same layout as SSettings with a WatchBackupId string in front, describing one wearable backup
 * entry.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SWearable
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string WatchBackupId;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Description;
        public ulong Size;
        public BnRTypes.ItemType ItemType;
        /// <summary>
        /// Checked is marshaled as one byte, matching SSettings.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool Checked;
    }
}
