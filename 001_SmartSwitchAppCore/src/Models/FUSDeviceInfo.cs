/*
 * Firmware-update details read from native memory in declaration order. nErrorCode, bIsOSMRSupport
 * and bRollback are private, yet each still takes its slot in the layout, and dropping one would
 * shift every later field. The bools use I1 at one byte each, so padding follows bIsOSMRSupport
 * before the next pointer.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct FUSDeviceInfo
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strLatestDisplayVersion;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strCurrentDisplayVersion;
    [MarshalAs(UnmanagedType.I4)]
    private int nErrorCode;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strDisplayModelName;
    [MarshalAs(UnmanagedType.I1)]
    private bool bIsOSMRSupport;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strButtonType;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strMRLatestDisplayVersion;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strCurrentOSVersion;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strLatestOSVersion;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strDescriptionString;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string strMRDescriptionString;
    [MarshalAs(UnmanagedType.I1)]
    private bool bRollback;
}
