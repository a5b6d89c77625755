/*
 * A string resource pair made of a resource ID and its text, both nullable LPTStr strings.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StrResItem
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? ResId;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? Text;
    }
}
