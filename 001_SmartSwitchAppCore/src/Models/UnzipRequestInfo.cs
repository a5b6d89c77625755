/*
 * Unzip request passed to native code: the source path and the destination path.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct UnzipRequestInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string SrcPath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DstPath;
    }
}
