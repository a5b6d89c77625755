/*
 * Per-category counts and sizes; on 64-bit Category, Count and CountOfCallog take offsets 0 to 11,
 * Size sits at 16, ExternalSize at 24, the one-byte Supported at 32 and the Description pointer at
 * 40.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SCategoryItemInfo
{
    [MarshalAs(UnmanagedType.I4)]
    public int Category;

    [MarshalAs(UnmanagedType.I4)]
    public int Count;

    [MarshalAs(UnmanagedType.I4)]
    public int CountOfCallog;

    [MarshalAs(UnmanagedType.U8)]
    public ulong Size;

    [MarshalAs(UnmanagedType.U8)]
    public ulong ExternalSize;

    [MarshalAs(UnmanagedType.I1)]
    public bool Supported;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string Description;
}
