/*
 * Version check result marshaled from native code: response text, latest version, download URL, a
 * force flag, notice text, a timestamp, the UseQuavilorDownloadLink flag, and a notice path.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    public struct SSPCVersionInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Resopnse;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string LatestVersion;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DownloadUrl;
        /// <summary>
        /// I1 marshals each flag as a single byte.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool IsForce;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string Notice;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string TimeStamp;
        [MarshalAs(UnmanagedType.I1)]
        public bool UseQuavilorDownloadLink;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string NoticePath;
    }
}
