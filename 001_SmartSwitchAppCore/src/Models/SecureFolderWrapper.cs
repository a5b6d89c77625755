/*
 * One Secure Folder app from native code: name, size, package name, selected and enabled flags,
 * icon path, and a category item array given as a pointer plus a count.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SecureFolderWrapper
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? _strName;
        public ulong _ulSize;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? _strPackageName;
        /// <summary>
        /// Without MarshalAs these bools use the default four-byte BOOL, unlike the I1 flags in the
        /// other structs.
        /// </summary>
        public bool _bSelected;
        public bool _bEnabled;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string? _strIconPath;
        public nint _pSecureFolderCategoryItem;
        public int _countOfSecureFolderCategoryItem;
    }
}
