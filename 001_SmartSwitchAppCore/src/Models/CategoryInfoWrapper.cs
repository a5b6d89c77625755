/*
 * Category record laid out for native memory; both I1 bools take one byte each, so on 64-bit the
 * fields sit at 0, 4, 8, 16, 24, 32, 40, 48 and 52, padded to 56 bytes, and the two IntPtr fields
 * are copied as raw addresses.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CategoryInfoWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int _category;
        [MarshalAs(UnmanagedType.I1)]
        public bool _bIsExternal;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _strCategoryName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _iconResource;
        public IntPtr _vtItem;
        [MarshalAs(UnmanagedType.I4)]
        public int countOfItem;
        public IntPtr _vtBackupAlertItem;
        [MarshalAs(UnmanagedType.I4)]
        public int countOfBackupAlertItem;
        [MarshalAs(UnmanagedType.I1)]
        public bool _bChecked;
    }
}
