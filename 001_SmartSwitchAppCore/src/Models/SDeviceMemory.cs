/*
 * Four 8-byte memory sizes, 32 bytes in all; DeviceMemoryInfo has the same first four fields plus
 * a version string.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SDeviceMemory
{
    [MarshalAs(UnmanagedType.U8)]
    public ulong MemoryInternalToTal;
    [MarshalAs(UnmanagedType.U8)]
    public ulong MemoryExternalTotal;
    [MarshalAs(UnmanagedType.U8)]
    public ulong InternalFreeSize;
    [MarshalAs(UnmanagedType.U8)]
    public ulong ExternalFreeSize;
}
