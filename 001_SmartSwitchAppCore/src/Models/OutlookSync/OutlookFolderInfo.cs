/*
 * One Outlook folder reported by native code: its name, how many PIM items it holds, and its path.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct OutlookFolderInfo
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string strFolderName;
        [MarshalAs(UnmanagedType.I4)]
        public int numOfPIMsItem;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string strFolderPath;
    }
}
