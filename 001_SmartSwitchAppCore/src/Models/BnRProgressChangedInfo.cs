/*
 * Progress report laid out to match native memory: on 64-bit, NCurrent sits at 0, NTotal at 8,
 * TypeTask at 16, TypePims at 20 and UCurrentTotalPos at 24, padded to 32 bytes.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRProgressChangedInfo
    {
        [MarshalAs(UnmanagedType.U8)]
        public ulong NCurrent;
        [MarshalAs(UnmanagedType.U8)]
        public ulong NTotal;
        [MarshalAs(UnmanagedType.I4)]
        public int TypeTask;
        [MarshalAs(UnmanagedType.I4)]
        public int TypePims;
        [MarshalAs(UnmanagedType.U4)]
        public uint UCurrentTotalPos;
    }
}
