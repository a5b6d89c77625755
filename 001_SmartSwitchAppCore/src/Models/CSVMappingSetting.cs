/*
 * Pairs a CSV header with an SSP header, each by name and index; on 64-bit the fields sit at
 * offsets 0, 8, 16 and 24, padded to 32 bytes.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CSVMappingSetting
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string CSVHeaderItem;
        [MarshalAs(UnmanagedType.I4)]
        public int CSVHeaderIndex;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string SSPHeaderItem;
        [MarshalAs(UnmanagedType.I4)]
        public int SSPHeaderIndex;
    }
}
