/*
 * File entry as read from native memory, in exactly this order: strings as pointers, long fields
 * as 8-byte I8 and int fields as 4-byte I4. On 64-bit the three path pointers take offsets 0 to
 * 23, Length sits at 24, SameExist at 32 and, after padding, Taken at 40.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct IsAppListFileInfo
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string FileName;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string FilePath;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string PcFilePath;
    [MarshalAs(UnmanagedType.I8)]
    public long Length;
    [MarshalAs(UnmanagedType.I4)]
    public int SameExist;
    [MarshalAs(UnmanagedType.I8)]
    public long Taken;
    [MarshalAs(UnmanagedType.I8)]
    public long GrpId;
    [MarshalAs(UnmanagedType.I4)]
    public int GrpType;
    [MarshalAs(UnmanagedType.I4)]
    public int BestImage;
    [MarshalAs(UnmanagedType.I8)]
    public long Id;
    [MarshalAs(UnmanagedType.I4)]
    public int Orientation;
    [MarshalAs(UnmanagedType.I8)]
    public long RecentPrimary;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string CategoryType;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string OriginHash;
    [MarshalAs(UnmanagedType.I8)]
    public long OriginSize;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string BackupFilePath;
    /// <summary>
    /// Both trailing bools are one-byte I1 values, so isHidden and Selected sit in adjacent bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.I1)]
    public bool isHidden;
    [MarshalAs(UnmanagedType.I1)]
    public bool Selected;
}
