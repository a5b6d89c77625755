/*
 * Device identity and status record filled from native memory in declaration order. Twenty-five
 * string fields come first as pointers, so on 64-bit BatteryLevel sits at 200 and Voltage at 204.
 * RootingCheck follows at 208 and nDeviceFileSystemInfos at 216, then four bytes of padding put
 * arrDeviceFileSystemInfo at 224, for 232 bytes in all. Adding, removing or reordering any field
 * moves everything after it.
 */
namespace SmartSwitchApp.Core.Models;

using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DeviceInfoWrapper
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string ModelName;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string BaseModel;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string MarketingName;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string DeviceInstancePath;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string DeviceID;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string UserFriendlyDisplayName;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string ProductCode;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Platform;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Version;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string HiddenVersion;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string PhoneNumber;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string IMEI;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string MNC;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string MCC;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string SerialNumber;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Con;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Lock;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Limit;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string SDP;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string HVid;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string User;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string KnoxCustomToolkitUpdate;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string CountryCode;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string ActivatedID;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string USBVersion;
    [MarshalAs(UnmanagedType.U4)]
    public uint BatteryLevel;
    [MarshalAs(UnmanagedType.U4)]
    public uint Voltage;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string RootingCheck;
    [MarshalAs(UnmanagedType.I4)]
    public int nDeviceFileSystemInfos;
    /// <summary>
    /// Copied as a raw address; the marshaller does not follow it, so any entries behind it must be
    /// read by hand, for example with Marshal.PtrToStructure at each element's offset.
    /// </summary>
    public IntPtr arrDeviceFileSystemInfo;
}
