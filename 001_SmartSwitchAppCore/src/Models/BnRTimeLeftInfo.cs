/*
 * Wraps one 8-byte unsigned seconds count in a sequential, native-compatible layout.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRTimeLeftInfo
    {
        [MarshalAs(UnmanagedType.U8)]
        public ulong Seconds;
    }
}
