/*
 * Summarises one backed-up category: its BnRCategory, item count, total size as a ulong, whether
 * it has a detail page, and its CategoryType. These start at None, 0, 0, false and a fresh
 * CategoryType instance.
 */
namespace SmartSwitchApp.Core.Models
{
    public class CategoryBackedUp : ListBaseItem
    {
        private BnRTypes.BnRCategory _category = BnRTypes.BnRCategory.None;
        private string _countAndTotalSizeOfCategoryItems;
        private int _countOfCategoryItems = 0;
        private ulong _sizeOfCategoryItems = 0;
        private bool _hasDetailPage = false;
        private CategoryType _categoryType = new CategoryType();
        public BnRTypes.BnRCategory Category { get => _category; set => SetProperty(ref _category, value); }
        /// <summary>
        /// This text is stored separately, not derived from CountOfCategoryItems or
        /// SizeOfCategoryItems. Changing either number leaves it unchanged until it is assigned
        /// too.
        /// </summary>
        public string CountAndTotalSizeOfCategoryItems { get => _countAndTotalSizeOfCategoryItems; set => SetProperty(ref _countAndTotalSizeOfCategoryItems, value); }
        public int CountOfCategoryItems { get => _countOfCategoryItems; set => SetProperty(ref _countOfCategoryItems, value); }
        public ulong SizeOfCategoryItems { get => _sizeOfCategoryItems; set => SetProperty(ref _sizeOfCategoryItems, value); }
        public bool HasDetailPage { get => _hasDetailPage; set => SetProperty(ref _hasDetailPage, value); }
        public CategoryType CategoryType { get => _categoryType; set => SetProperty(ref _categoryType, value); }
    }
}
