/*
 * Describes a category by icon path, name and the item kinds it covers. Only IconPath and Name go
 * through SetProperty; items, CategoryNum, IsExternalItem and backupAlertItems are plain
 * auto-properties.
 */
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Models
{
    public class Category : ListBaseItem
    {
        private string _iconPath;
        private string _name;
        public string IconPath { get => _iconPath; set { SetProperty(ref _iconPath, value); } }
        public string Name { get => _name; set { SetProperty(ref _name, value); } }
        public List<BnRTypes.ItemType> items { get; set; } = null;
        public int CategoryNum { get; set; }
        public bool IsExternalItem { get; set; }
        public List<BnRTypes.ItemType> backupAlertItems { get; set; }
    }
}
