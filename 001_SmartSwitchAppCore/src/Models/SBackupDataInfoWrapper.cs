/*
 * Embeds SBackupDataInfo inline, so its fields come first; on 64-bit Status follows at 48 and
 * ErrorMessage at 56.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SBackupDataInfoWrapper
{
    public SBackupDataInfo BackupData;

    [MarshalAs(UnmanagedType.I4)]
    public int Status;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string ErrorMessage;
}
