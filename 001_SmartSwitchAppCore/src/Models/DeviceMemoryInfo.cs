/*
 * Memory sizes plus a platform version string; on 64-bit the four 8-byte sizes occupy offsets 0 to
 * 31 and the string pointer sits at 32.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DeviceMemoryInfo
{
    [MarshalAs(UnmanagedType.U8)]
    public ulong MemoryInternalToTal;
    [MarshalAs(UnmanagedType.U8)]
    public ulong MemoryExternalTotal;
    [MarshalAs(UnmanagedType.U8)]
    public ulong InternalFreeSize;
    [MarshalAs(UnmanagedType.U8)]
    public ulong ExternalFreeSize;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string PlatformVersion;
}
