/*
 * Native error report for a failed Outlook folder load: an int code and an LPTStr message.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct OutlookFolderFailWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int errorCode;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string errMessage;
    }
}
