/*
 * Builds the list of categories shown on the page after a restore succeeds, along with the page's
 * description and subtitle. FillData first reads the restore action type from the item service
 * into three private flags. It then rebuilds CategoryItems from the succeeded items in the restore
 * result information, so the flags must be set before that list is built. Each category entry sums
 * its items' counts and sizes and gets a display string plus a detail-page flag. The list is
 * sorted by category, and NavigateToPage opens the detail page for one entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Converters;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Views.Restore.Result;
using System;
using SmartSwitchApp.Models;

namespace SmartSwitchApp.ViewModels.Restore.Result
{
    public class RestoreSuccessPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IRestoreResultInformations _restoreResultInformations;
        private readonly IItemService _itemService;

        public RestoreSuccessPageViewModel(
            IRestoreResultInformations restoreResultInformations,
            INavigationService navigationService,
            IItemService itemService)
        {
            // All three dependencies are assigned before InitializeBase is called, so they are
            // already set when it runs.
            _restoreResultInformations = restoreResultInformations;
            _navigationService = navigationService;
            _itemService = itemService;

            InitializeBase();
        }

        protected override void Initialize()
        {
            // Starts with an empty collection so CategoryItems is not null before FillData
            // replaces it.
            CategoryItems = new ObservableCollection<CategoryBackedUp>();
        }

        public void NavigateToPage(CategoryBackedUp category)
        {
            // Only the category and a true State go to the detail page; the counts and sizes
            // computed here are not passed.
            RestoreDetailPageInfo info = new RestoreDetailPageInfo();
            info.Category = category.Category;
            info.State = true;

            _navigationService.NavigateToType(typeof(CategoryResultDetailPage), info, null);
        }

        public void FillData()
        {
            Description = "MSG_RestoreCompletedNotAllGood".GetLocalized() + " " + "MSG_FollowingItemsCompletedRestored".GetLocalized();
            SubTitle = "MSG_RestoreCompleted8".GetLocalized();
            // These three flags are read by GetMockedList, so they must be assigned before the
            // list is built on the last line. GetSelectionData4Restore is called once per flag.
            IsDataSSM = _itemService.GetSelectionData4Restore().ActionType == RestoreActionType.SSM;
            IsApple = _itemService.GetSelectionData4Restore().ActionType == RestoreActionType.APPLE;
            IsOneFile = _itemService.GetSelectionData4Restore().ActionType == RestoreActionType.ONE_FILE;
            // Assigning a new collection goes through the CategoryItems setter, so the whole list
            // is swapped at once rather than edited item by item.
            CategoryItems = GetMockedList();
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string SubTitle
        {
            get => _subTitle;
            set => SetProperty(ref _subTitle, value);
        }

        public ObservableCollection<CategoryBackedUp> CategoryItems
        {
            get => _categoryBackedUps;
            set => SetProperty(ref _categoryBackedUps, value);
        }

        private string _description;
        private string _subTitle;
        private ObservableCollection<CategoryBackedUp> _categoryBackedUps;
        /// <summary>
        /// These flags are private and are only read inside this class, while building the list.
        /// </summary>
        private bool IsDataSSM { get; set; }
        private bool IsApple { get; set; }
        private bool IsOneFile { get; set; }

        /// <summary>
        /// Makes one CategoryBackedUp for each key in SucceededItemsRestore, summing that key's
        /// items, and returns the entries sorted by category.
        /// </summary>
        private ObservableCollection<CategoryBackedUp> GetMockedList()
        {
            ObservableCollection<CategoryBackedUp> CategoryBackedUpList = new ObservableCollection<CategoryBackedUp>();
            foreach (var result in _restoreResultInformations.SucceededItemsRestore)
            {
                var categoryRestore = new CategoryBackedUp();
                categoryRestore.Category = result.Key;

                // Takes nMessagePeriodType from the last item whose itemType is 11, and stays 0 if
                // there is no such item.
                int MsgPeriodType = 0;
                foreach (var backupItemResult in result.Value)
                {
                    // An item with itemCategory 4 counts as one entry, unless its itemType is 110
                    // or 56, whatever its nItemCount. For example, two such items with nItemCount
                    // 30 and 5 give a count of 2, while the same items in another category give
                    // 35.
                    if (backupItemResult.itemCategory == 4 && backupItemResult.itemType != 110 &&
                        backupItemResult.itemType != 56)
                    {
                        categoryRestore.CountOfCategoryItems += 1;
                    }
                    else
                    {
                        categoryRestore.CountOfCategoryItems += backupItemResult.nItemCount;
                    }

                    // Sizes are summed over every item, whatever branch was used for the count.
                    categoryRestore.SizeOfCategoryItems += backupItemResult.fileSize;
                    // CategoryType is overwritten on each pass, so the last item in the list
                    // decides its category and Apple flag.
                    categoryRestore.CategoryType.Category = (BnRCategory)backupItemResult.itemCategory;
                    categoryRestore.CategoryType.IsApple = IsApple;
                    if (backupItemResult.itemType == 11)
                    {
                        MsgPeriodType = backupItemResult.nMessagePeriodType;
                    }
                }

                // One-file restores always show an empty count/size string; HasDetailPage is still
                // set below.
                if (!IsOneFile)
                {
                    var countString = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "MNU_Count_Items".GetLocalized(),
                        categoryRestore.CountOfCategoryItems);

                    var sizeOfBackUp = SizeInBytesToHumanReadableConverter.Convert(categoryRestore.SizeOfCategoryItems);
                    var countAndTotalSizeOfCategoryItems = "";
                    // Categories not listed in BackupCategoriesShowCountSize keep the empty
                    // string.
                    if (ConstValues.BackupCategoriesShowCountSize.Any(c => c == categoryRestore.Category))
                    {
                        // When any item in the category has itemType 10, only the size is shown.
                        // Otherwise both are shown, for example the localized count text for 12
                        // items, then " / ", then the converted size.
                        if (result.Value.Any(wh => wh.itemType == 10))
                        {
                            countAndTotalSizeOfCategoryItems = sizeOfBackUp ?? "";
                        }
                        else
                        {
                            countAndTotalSizeOfCategoryItems = countString + " / " + sizeOfBackUp;
                        }


                        // For Messages (except SSM restores) the period title
                        // replaces the count/size text built above, so size is never shown for
                        // messages here.
                        if ((categoryRestore.Category == BnRCategory.Messages_Category) && IsDataSSM == false)
                        {
                            string MsgTitle = "";
                            switch ((MessagePeriodType)MsgPeriodType)
                            {

                                case MessagePeriodType.Last2Years:
                                    MsgTitle = "MMU_SelectMsgPeriodLast2Years1".GetLocalized();
                                    break;
                                case MessagePeriodType.Last1Years:
                                    MsgTitle = "MMU_SelectMsgPeriodLast12Months".GetLocalized();
                                    break;
                                case MessagePeriodType.Last6Months:
                                    MsgTitle = "MMU_SelectMsgPeriodLast6Months".GetLocalized();
                                    break;
                                case MessagePeriodType.Last3Months:
                                    MsgTitle = "MMU_SelectMsgPeriodLast3Months".GetLocalized();
                                    break;
                                case MessagePeriodType.Last30Days:
                                    MsgTitle = "MMU_SelectMsgPeriodLast30Days".GetLocalized();
                                    break;
                                default:
                                    MsgTitle = "MMU_SelectMsgPeriodAll".GetLocalized();
                                    break;
                            }

                            // The count is appended in parentheses only when it is above zero, so
                            // an empty message category shows the period title alone.
                            if (categoryRestore.CountOfCategoryItems > 0)
                            {
                                MsgTitle = MsgTitle + " (" + string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                    "MSG_MsgItemCount".GetLocalized(),
                                    categoryRestore.CountOfCategoryItems) + ")";
                            }

                            countAndTotalSizeOfCategoryItems = MsgTitle;

                        }

                    }

                    // This string is built only for restores that are not one-file.
                    categoryRestore.CountAndTotalSizeOfCategoryItems = countAndTotalSizeOfCategoryItems;
                }
                else
                {
                    categoryRestore.CountAndTotalSizeOfCategoryItems = "";
                }

                // The detail-page flag depends only on the category key, so it is set for one-file
                // restores too.
                categoryRestore.HasDetailPage = ConstValues.BackupCategoriesHasResultDetailPage.Any(
                   c => c == result.Key);

                CategoryBackedUpList.Add(categoryRestore);
            }

            // Sorts by the Category enum value, because the dictionary gives no order; the sorted
            // copy replaces the built list.
            CategoryBackedUpList = new ObservableCollection<CategoryBackedUp>(CategoryBackedUpList.OrderBy(i => i.Category));
            if (CategoryBackedUpList.Count > 0)
            {
                // After sorting, only the final entry is marked as last; an empty result marks
                // nothing and returns an empty collection.
                CategoryBackedUpList[CategoryBackedUpList.Count - 1].IsLastItem = true;
            }

            return CategoryBackedUpList;
        }
    }

}
