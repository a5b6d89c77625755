/*
 * Sequential native layout of a CSV result: an int outcome, the header field count, and a pointer
 * to the header data.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.BnR
{
    [StructLayout(LayoutKind.Sequential)]
    public struct BnRCSVFileInfoWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int csvFileInfo;
        [MarshalAs(UnmanagedType.I4)]
        public int headerFieldsCount;
        public nint csvHeader;
    }
}
