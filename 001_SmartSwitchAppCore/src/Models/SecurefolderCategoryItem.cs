/*
 * One Secure Folder category item: type, count, size and expected backup size as longs, a one-byte
 * selection flag, and package and app names.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SecurefolderCategoryItem
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? Type;
        public int Count;
        public long Size;
        public long BackupExpSize;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        public bool IsSelected;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string PackageName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string AppName;
    }
}
