/*
 * File entry with a name, a path and two 8-byte I8 numbers; SameExist here is 8 bytes, not the 4
 * used in IsAppListFileInfo.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct Obbfiles
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string FileName;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string FilePath;
    [MarshalAs(UnmanagedType.I8)]
    public long Length;
    [MarshalAs(UnmanagedType.I8)]
    public long SameExist;
}
