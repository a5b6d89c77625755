/*
 * Bundles seven raw pointers, five of them followed by an I4 count field, while Wearables and
 * Settings have no count beside them. The marshaller follows none of the pointers, so any data
 * behind each one must be read by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SCategoryItemDataWrapper
    {
        public IntPtr BnRSupportedItems;
        [MarshalAs(UnmanagedType.I4)]
        public int BnRSupportedItemsCount;
        public IntPtr ContactAccounts;
        [MarshalAs(UnmanagedType.I4)]
        public int ContactAccountsCount;
        public IntPtr MessagePeriods;
        [MarshalAs(UnmanagedType.I4)]
        public int MessagePeriodsCount;
        public IntPtr Applications;
        [MarshalAs(UnmanagedType.I4)]
        public int ApplicationsCount;
        public IntPtr Wearables;
        public IntPtr Settings;
        public IntPtr Multimedias;
        [MarshalAs(UnmanagedType.I4)]
        public int MultimediasCount;
    }
}
