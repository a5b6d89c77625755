/*
 * Groups file entries under a type; pIsAppListFileInfo is a raw address, so any entries behind it
 * must be read by hand rather than by the marshaller.
 */
namespace SmartSwitchApp.Core.Models;

using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct IsAppListFileInfoWrapper
{
    public IntPtr pIsAppListFileInfo;
    public int countOfFileInfo;
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Type;
    public int ViewCount;
    public long Size;
    public int FileListCount;
    public long FileListSize;
    [MarshalAs(UnmanagedType.I1)]
    public bool Result;
    [MarshalAs(UnmanagedType.I1)]
    public bool Selected;
}
