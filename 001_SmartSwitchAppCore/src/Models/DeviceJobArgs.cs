/*
 * Job notification record from native code. The three enum fields and CommandType cross as 4-byte
 * integers, so their numeric values are read as-is. BNoNeedToDisplay uses UnmanagedType.Bool, a
 * 4-byte value, unlike the one-byte I1 bools elsewhere.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DeviceJobArgs
{
    [MarshalAs(UnmanagedType.U4)]
    public uint NJobID;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrDeviceId;
    [MarshalAs(UnmanagedType.I4)]
    public DeviceJobType DeviceJobType;
    [MarshalAs(UnmanagedType.I4)]
    public DeviceJobEventType EventType;
    [MarshalAs(UnmanagedType.I4)]
    public DeviceJobError ErrorCode;
    [MarshalAs(UnmanagedType.Bool)]
    public bool BNoNeedToDisplay;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrReserved1;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrReserved2;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrErrorCode;
    [MarshalAs(UnmanagedType.I4)]
    public CommandType CommandType;
}
