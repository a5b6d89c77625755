/*
 * Builds the successful-backup result page: a sorted list of backed-up categories with their count
 * and size text, and a status description. UpdateResultData reads SucceededItemsBackedUp and
 * CurrentBackupStatusType from the injected result data and replaces both properties on each call.
 * Each category adds up item counts and file sizes from its entries. Only categories named in
 * BackupCategoriesShowCountSize display that total as text. The localized item-count format is
 * fetched once in Initialize and then reused for every category.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Pages.Restore;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Result
{
    public class SuccessBackupPageViewModel : BackupResultViewModelBase
    {
        private readonly IBackupResultInformations _backupResultInformations;
        private string _items;
        private string _successBackupDescription;

        public string SuccessBackupDescription
        {
            get => _successBackupDescription;
            set => SetProperty(ref _successBackupDescription, value);
        }

        public double OffsetCurrentScroll { get; set; }

        public SuccessBackupPageViewModel(IBackupResultInformations backupResultInformations,
            INavigationService navigationService) : base(navigationService)
        {
            _backupResultInformations = backupResultInformations;

            InitializeBase();
        }

        protected override void Initialize()
        {
            // This is the composite format string with a count placeholder that string.Format
            // fills in for each category.
            _items = "MNU_Count_Items".GetLocalized();
        }

        public void UpdateResultData()
        {
            CategoriesBackedUpList = GetMockedList();
            SuccessBackupDescription = GetSuccessfullyBackupDescriptionText();
        }

        private string GetSuccessfullyBackupDescriptionText()
        {
            string res = string.Empty;
            string s;
            if (ConstValues.SuccessfullyBackupDescriptionDictionary.TryGetValue(
                    _backupResultInformations.CurrentBackupStatusType, out s))
            {
                res = s.GetLocalized();
                // Only the AllGood status gets the "backup completed" prefix. Statuses missing
                // from the dictionary give an empty description.
                if (_backupResultInformations.CurrentBackupStatusType == BackupStatusType.AllGood)
                {
                    res = "MSG_BackupCompleted".GetLocalized() + " " + res;
                }
            }

            return res;
        }

        private ObservableCollection<CategoryBackedUp> GetMockedList()
        {
            var resultCategoryBackedUpList = new ObservableCollection<CategoryBackedUp>();
            foreach (var result in _backupResultInformations.SucceededItemsBackedUp)
            {
                var cb = new CategoryBackedUp { Category = result.Key };

                foreach (var item in result.Value)
                {
                    // An app entry counts as one item each, unless it is an app_bigfile or
                    // appNoAPK entry; those entries and all non-app entries add their nItemCount
                    // instead. For example, two normal app entries plus one app_bigfile entry with
                    // nItemCount 3 give a count of 5.
                    if (item.itemCategory == (int)BnRCategory.Apps_Category && item.itemType != (int)ItemType.app_bigfile &&
                        item.itemType != (int)ItemType.appNoAPK)
                    {
                        cb.CountOfCategoryItems = ++cb.CountOfCategoryItems;
                    }
                    else
                    {
                        cb.CountOfCategoryItems = cb.CountOfCategoryItems + item.nItemCount;
                    }

                    // Size sums fileSize across every entry, whatever the counting rule.
                    cb.SizeOfCategoryItems = cb.SizeOfCategoryItems + item.fileSize;
                }

                var countText = string.Format(CultureInfo.CurrentCulture, _items, cb.CountOfCategoryItems);
                var sizeText = SizeInBytesToHumanReadableConverter.Convert(cb.SizeOfCategoryItems);
                var computedText = string.Empty;
                // Categories not in the show-count-size list get empty text. If any entry in a
                // listed category is a Photo, only the size is shown. Otherwise the text is the
                // formatted count, then " / ", then the readable size.
                if (ConstValues.BackupCategoriesShowCountSize.Any(c => c == cb.Category))
                {
                    if (result.Value.Any(wh => wh.itemType == (int)ItemType.Photo))
                        computedText = sizeText ?? "";
                    else
                        computedText = countText + " / " + sizeText;
                }

                cb.CountAndTotalSizeOfCategoryItems = computedText;


                cb.HasDetailPage = ConstValues.BackupCategoriesHasResultDetailPage.Any(c => c == result.Key);
                resultCategoryBackedUpList.Add(cb);
            }

            // The list is sorted by Category before the last element is flagged, so IsLastItem
            // marks the final row as displayed.
            resultCategoryBackedUpList =
                new ObservableCollection<CategoryBackedUp>(resultCategoryBackedUpList.OrderBy(i => i.Category));
            if (resultCategoryBackedUpList.Count > 0)
            {
                resultCategoryBackedUpList[resultCategoryBackedUpList.Count - 1].IsLastItem = true;
            }

            return resultCategoryBackedUpList;
        }
    }
}
