namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// Detail row for one item type of a backup or restore result; the shown text is set apart from
    /// the count and size.
    /// </summary>
    public class ItemBackedUp : ListBaseItem
    {
        private BnRTypes.ItemType _itemType;
        private string _itemName;
        private string _iconPath;
        private int _countOfItem;
        private ulong _sizeOfItem;
        private string _countAndTotalSizeOfItem;

        public BnRTypes.ItemType ItemType { get => _itemType; set => SetProperty(ref _itemType, value); }
        public string ItemName { get => _itemName; set => SetProperty(ref _itemName, value); }
        public string IconPath { get => _iconPath; set => SetProperty(ref _iconPath, value); }
        public int CountOfItem { get => _countOfItem; set => SetProperty(ref _countOfItem, value); }
        public ulong SizeOfItem { get => _sizeOfItem; set => SetProperty(ref _sizeOfItem, value); }
        public string CountAndTotalSizeOfItem { get => _countAndTotalSizeOfItem; set => SetProperty(ref _countAndTotalSizeOfItem, value); }
    }
}
