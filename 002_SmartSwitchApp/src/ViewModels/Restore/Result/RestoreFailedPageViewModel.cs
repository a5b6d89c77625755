/*
 * Builds the list of failed restore categories, with a count and size line for each, and opens the
 * detail page for a category when the user selects it. FillData sets IsApple first and then builds
 * the list, because every category copies that flag. The list is sorted by category, and its last
 * entry is flagged for the view.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using CommunityToolkit.Mvvm.DependencyInjection;

using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;

using SmartSwitchApp.Converters;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Restore.Result;

namespace SmartSwitchApp.ViewModels.Restore.Result
{
    public class RestoreFailedPageViewModel : ScopedViewModel
    {
        readonly INavigationService _navigationService;
        readonly IRestoreResultInformations _restoreResultInformations;
        readonly IItemService _itemService;

        string _description;
        ObservableCollection<CategoryBackedUp> _categoryBackedUps;
        bool _isApple;
        
        public RestoreFailedPageViewModel(IRestoreResultInformations restoreResultInformations, INavigationService navigationService, IItemService itemService)
        {
            _restoreResultInformations = restoreResultInformations;
            _navigationService = navigationService;
            _itemService = itemService;

            InitializeBase();
        }

        protected override void Initialize()
        {
            CategoryItems = [];
        }

        public void NavigateToPage(CategoryBackedUp category)
        {
            // State = false makes the detail page read the failed results of this category.
            RestoreDetailPageInfo restoreDetailPageInfo = new RestoreDetailPageInfo { Category = category.Category, State = false };
            _navigationService.NavigateToType(typeof(CategoryResultDetailPage), restoreDetailPageInfo);
        }

        public void FillData()
        {
            var selectionData = _itemService.GetSelectionData4Restore();
            // Only an APPLE restore counts as Apple here. The flag is set before the list
            // is built because each category copies it.
            IsApple = selectionData.ActionType == RestoreActionType.APPLE;
            CategoryItems = GetMockedList();            
        }

        /// <summary>
        /// Builds one entry per key in FailedItemsRestore and totals the counts and sizes of all
        /// its results.
        /// </summary>
        private ObservableCollection<CategoryBackedUp> GetMockedList()
        {
            var categoryBackedUps = new ObservableCollection<CategoryBackedUp>();
            foreach (var result in _restoreResultInformations.FailedItemsRestore)
            {
                var categoryRestore = new CategoryBackedUp
                {
                    Category = result.Key,
                };

                foreach (var item in result.Value)
                {
                    // In the Apps category, each result that is neither Application nor
                    // WearablePlugin counts as one item. For example, results with nItemCount 5
                    // and 3 add 2 in total, while a contacts result with nItemCount 120 adds 120.
                    if (item.itemCategory == (int)BnRCategory.Apps_Category &&
                        item.itemType != (int)ItemType.Application &&
                        item.itemType != (int)ItemType.WearablePlugin)
                    {
                        categoryRestore.CountOfCategoryItems += 1;
                    }
                    else
                    {
                        categoryRestore.CountOfCategoryItems += item.nItemCount;
                    }

                    categoryRestore.SizeOfCategoryItems += item.fileSize;
                    // The category and the IsApple flag are assigned again for each result, so an
                    // entry with no results keeps the values its CategoryType already had.
                    categoryRestore.CategoryType.Category = (BnRCategory)item.itemCategory;
                    categoryRestore.CategoryType.IsApple = _isApple;
                }

                var selectionData = _itemService.GetSelectionData4Restore();
                // A one-file restore shows no count or size. Other restores show them only for
                // categories listed in BackupCategoriesShowCountSize.
                if (selectionData.ActionType != RestoreActionType.ONE_FILE)
                {
                    var itemCategory = "MNU_Count_Items".GetLocalized();
                    string itemCount = string.Format(CultureInfo.CurrentCulture, itemCategory, categoryRestore.CountOfCategoryItems);

                    var category = ConstValues.BackupCategoriesShowCountSize.Any(c => c == categoryRestore.Category);
                    var itemTotalSize = SizeInBytesToHumanReadableConverter.Convert(categoryRestore.SizeOfCategoryItems);

                    string countAndSizeOfItem = "";
                    if (category)
                    {
                        if(result.Value.Any(wh => wh.itemType == (int)ItemType.PIM_INFO)) //exception for pim_info cause it's count inside is not valid
                        {
                            // If any result is PIM_INFO, only the total size is shown, and a null
                            // from the converter becomes an empty string.
                            countAndSizeOfItem = itemTotalSize ?? "";
                        }
                        else
                        {
                            // For example, 7 items and 3 MB give the formatted count, " / " and
                            // the readable size.
                            countAndSizeOfItem = itemCount + " / " + itemTotalSize;
                        }
                    }

                    categoryRestore.CountAndTotalSizeOfCategoryItems = countAndSizeOfItem;
                }
                else
                {
                    categoryRestore.CountAndTotalSizeOfCategoryItems = "";
                }

                // Only categories listed in BackupCategoriesHasResultDetailPage can open
                // CategoryResultDetailPage.
                categoryRestore.HasDetailPage = ConstValues.BackupCategoriesHasResultDetailPage.Any(c => c == result.Key);
                categoryBackedUps.Add(categoryRestore);

            }

            // order
            categoryBackedUps = new ObservableCollection<CategoryBackedUp>(categoryBackedUps.OrderBy(i => i.Category));
            if (categoryBackedUps.Count > 0)
            {
                categoryBackedUps[categoryBackedUps.Count - 1].IsLastItem = true;
            }

            return categoryBackedUps;
        }

        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public ObservableCollection<CategoryBackedUp> CategoryItems { get => _categoryBackedUps; set => SetProperty(ref _categoryBackedUps, value); }
        public bool IsApple { get => _isApple; set => SetProperty(ref _isApple, value); }
    }
}
