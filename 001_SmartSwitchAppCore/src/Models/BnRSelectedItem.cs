/*
 * Pairs two item-type values marshalled as 4-byte integers in declaration order, so native code
 * sees ItemType at offset 0 and BnrUIType at offset 4.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    using System.Runtime.InteropServices;
    using SmartSwitchApp.Core.Models;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BnRSelectedItem
    {
        [MarshalAs(UnmanagedType.I4)]
        public BnRTypes.ItemType ItemType;
        [MarshalAs(UnmanagedType.I4)]
        public BnRTypes.BnRUIItemType BnrUIType;
    }
}
