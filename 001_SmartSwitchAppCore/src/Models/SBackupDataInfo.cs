/*
 * Backup entry laid out for native memory: five string pointers, a 4-byte DataType, then two
 * one-byte I1 bools, so on 64-bit IsOldMode sits at 44 and IsRemoved at 45.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SBackupDataInfo
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Path;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string Name;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string Date;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string DataMode;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string UserInputName;

    [MarshalAs(UnmanagedType.I4)]
    public int DataType;

    [MarshalAs(UnmanagedType.I1)]
    public bool IsOldMode;

    [MarshalAs(UnmanagedType.I1)]
    public bool IsRemoved;
}
