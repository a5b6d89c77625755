/*
 * Describes one application item; ItemType carries no MarshalAs and so marshals by its own type,
 * while both strings cross as native string pointers.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CategoryApplicationItemInfo
    {
        public BnRTypes.ItemType ItemType;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string ItemName;
        public int Count;
        public ulong Size;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string IconPath;
    }
}
