/*
 * Zip request for native code: a destination path, a root path, and a native list of ListSize
 * entries starting at the List pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ZipRequestInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? DstPath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? RootPath;
        public IntPtr List;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int ListSize;
    }
}
