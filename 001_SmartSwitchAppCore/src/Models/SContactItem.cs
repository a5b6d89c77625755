/*
 * Contact account summary; on 64-bit the ContactType pointer sits at 0, Count at 8, Size at 16 and
 * the one-byte Supported at 24, padded to 32 bytes.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SContactItem
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string ContactType;
        [MarshalAs(UnmanagedType.I4)]
        public int Count;
        [MarshalAs(UnmanagedType.U8)]
        public ulong Size;
        [MarshalAs(UnmanagedType.I1)]
        public bool Supported;
    }
}
