/*
 * Generic key and value string pair for native calls; either one may be null.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StringStringKey
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? Key;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? Value;
    }
}
