/*
 * One settings entry in sequential layout: name, description, size, a BnRTypes.ItemType, and a
 * Checked flag marshaled as one byte.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SSettings
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Description;
        public ulong Size;
        public BnRTypes.ItemType ItemType;
        [MarshalAs(UnmanagedType.I1)]
        public bool Checked;
    }
}
