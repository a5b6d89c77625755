/*
 * Predownload settings passed to or from native code: registry key path, model name, download
 * path, product code and version as LPTStr strings, plus completed and enabled flags.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.FUS
{
    [StructLayout(LayoutKind.Sequential)]
    public struct PredownloadInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string m_strRegKeyPath;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string m_strModelName;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string m_strPredownloadPath;

        /// <summary>
        /// I1 makes each flag one byte instead of the default four-byte BOOL, which keeps the field
        /// offsets aligned with the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool m_bPredownloadCompleted;

        [MarshalAs(UnmanagedType.I1)]
        public bool m_bPredownloadEnable;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string m_strProductCode;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string m_strVersion;
    }
}
