/*
 * Volume name plus four 8-byte sizes; on 64-bit the name pointer takes offset 0, and Size, Used,
 * Free and BlockSize follow at 8, 16, 24 and 32.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DeviceFileSystemInfo
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string volumeName;
    [MarshalAs(UnmanagedType.U8)]
    public ulong Size;
    [MarshalAs(UnmanagedType.U8)]
    public ulong Used;
    [MarshalAs(UnmanagedType.U8)]
    public ulong Free;
    [MarshalAs(UnmanagedType.U8)]
    public ulong BlockSize;
}
