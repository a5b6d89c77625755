/*
 * Pairs a file entry with a thumbnail path and a category; the IsAppListFileInfo is embedded by
 * value, not pointed to.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    public struct SFile
    {
        public BnRTypes.ItemType _itemType;
        public IsAppListFileInfo _fileInfo;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _strThumbPath;
        public int _category;
    }
}
