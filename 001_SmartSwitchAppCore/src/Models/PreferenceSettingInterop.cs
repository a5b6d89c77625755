using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// The preferences as the native library reads and writes them. A class, so that it travels as
    /// a pointer to this layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class PreferenceSettingInterop
    {
        [MarshalAs(UnmanagedType.LPTStr)] public string BackupFolderLocation;
        [MarshalAs(UnmanagedType.I1)] public bool EncryptBackupData;
        [MarshalAs(UnmanagedType.I1)] public bool IsShowEncryptBackupData;
        [MarshalAs(UnmanagedType.I1)] public bool LastestSoftwarePreDownload;
        [MarshalAs(UnmanagedType.I1)] public bool Withdrawal;
        [MarshalAs(UnmanagedType.I4)] public int EncryptedTextCase;
    }
}
