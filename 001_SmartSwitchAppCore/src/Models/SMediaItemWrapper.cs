/*
 * Native media list for one Category: CountOfData entries starting at the MediaData pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SMediaItemWrapper
    {
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int Category;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int CountOfData;
        public IntPtr MediaData;
    }
}
