/*
 * Declares Win32 constants and structs for named pipe and file handle interop, laid out to match
 * the native definitions so they can be passed to platform calls.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The type, read mode and wait values combine with OR. The byte and wait members are 0, so
/// PIPE_TYPE_MESSAGE | PIPE_READMODE_MESSAGE gives 6, and leaving out the message values selects
/// byte mode with blocking waits.
/// </summary>
public enum PipeMode : uint
{
    PIPE_TYPE_BYTE = 0x00000000,
    PIPE_TYPE_MESSAGE = 0x00000004,
    PIPE_READMODE_BYTE = 0x00000000,
    PIPE_READMODE_MESSAGE = 0x00000002,
    PIPE_WAIT = 0x00000000,
    PIPE_NOWAIT = 0x00000001,
}

[Flags]
public enum PipeOpenMode:uint
{
    PIPE_ACCESS_INBOUND = 0x00000001,
    PIPE_ACCESS_OUTBOUND = 0x00000002,
    /// <summary>
    /// Duplex is the OR of inbound (1) and outbound (2).
    /// </summary>
    PIPE_ACCESS_DUPLEX = 0x00000003
}

[StructLayout(LayoutKind.Sequential)]
public struct SECURITY_ATTRIBUTES
{
    /// <summary>
    /// This must hold the struct's marshalled size, usually taken with Marshal.SizeOf, before the
    /// struct is passed to a native call.
    /// </summary>
    public int nLength;
    public IntPtr lpSecurityDescriptor;
    [MarshalAs(UnmanagedType.Bool)]
    public bool bInheritHandle;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public struct SECURITY_DESCRIPTOR
{
    public byte revision;
    public byte size;
    public short control;
    public IntPtr owner;
    public IntPtr group;
    public IntPtr sacl;
    public IntPtr dacl;
}

[Flags]
public enum FileCreationDisposition : uint
{
    CREATE_NEW = 0x00000001,
    CREATE_ALWAYS = 0x00000002,
    OPEN_EXISTING = 0x00000003,
    OPEN_ALWAYS = 0x00000004,
    TRUNCATE_EXISTING = 0x00000005
}

[Flags]
public enum FileDesiredAccess : uint
{
    GENERIC_READ = 0x80000000,
    GENERIC_WRITE = 0x40000000,
    GENERIC_EXECUTE = 0x20000000,
    GENERIC_ALL = 0x10000000
}

[Flags]
public enum FileShareMode : uint
{
    Zero = 0x00000000,
    FILE_SHARE_DELETE = 0x00000004,
    FILE_SHARE_READ = 0x00000001,
    FILE_SHARE_WRITE = 0x00000002
}
