/*
 * Builds the lists shown on the failed-backup result page from the injected backup result data.
 * The page gets three lists: failed categories, chat app names and locked items. It also gets two
 * flags that tell it which of those sections comes first. The lists stay empty until
 * UpdateResultData runs. Each call replaces all three collections with newly built, sorted ones
 * and marks the final element of each as IsLastItem. Locked item names depend on the device OS
 * version read from the profile service, so the locked list reflects whatever DevInfo holds when
 * UpdateResultData is called.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Pages.Restore;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Result
{
    public class FailedBackupPageViewModel : BackupResultViewModelBase
    {
        private readonly IBackupResultInformations _backupResultInformations;
        private readonly IProfileService _profileService;
        private bool _isLockedItemFirst;
        private bool _isFailedItemFirst;
        private ObservableCollection<ChatAppInfo> _imList;
        private ObservableCollection<ItemBackedUp> _lockedItemList;

        public bool IsLockedItemFirst
        {
            get => _isLockedItemFirst;
            set => SetProperty(ref _isLockedItemFirst, value);
        }

        public bool IsFailedItemFirst
        {
            get => _isFailedItemFirst;
            set => SetProperty(ref _isFailedItemFirst, value);
        }

        public ObservableCollection<ChatAppInfo> IMList
        {
            get => _imList;
            set => SetProperty(ref _imList, value);
        }

        public ObservableCollection<ItemBackedUp> LockedItemList
        {
            get => _lockedItemList;
            set => SetProperty(ref _lockedItemList, value);
        }

        public double OffsetCurrentScroll { get; set; }

        public FailedBackupPageViewModel(INavigationService navigationService,
            IBackupResultInformations backupResultInformations, IProfileService profileService) : base(navigationService)
        {
            _backupResultInformations = backupResultInformations;
            _profileService = profileService;

            InitializeBase();
        }

        /// <summary>
        /// Starts every list empty so the bound properties are non-null before UpdateResultData
        /// fills them.
        /// </summary>
        protected override void Initialize()
        {
            CategoriesBackedUpList = new ObservableCollection<CategoryBackedUp>();
            IMList = new ObservableCollection<ChatAppInfo>();
            LockedItemList = new ObservableCollection<ItemBackedUp>();
        }

        public void UpdateResultData()
        {
            // The flags below read the IM and locked lists, so these builders must run first.
            GetMockedList();
            GetIMList();
            GetLockedItemList();

            // The locked section leads only when there are no chat apps, and the failed section
            // leads only when both other lists are empty; with 0 chat apps and 2 locked items,
            // IsLockedItemFirst is true and IsFailedItemFirst is false.
            IsLockedItemFirst = IMList.Count == 0;
            IsFailedItemFirst = IMList.Count == 0 && LockedItemList.Count == 0;
        }

        private void GetMockedList()
        {
            var resultCategoryBackedUpList = new ObservableCollection<CategoryBackedUp>();
            foreach (var result in _backupResultInformations.FailedItemsBackedUp)
            {
                var cb = new CategoryBackedUp();
                cb.Category = result.Key;

                // Failed categories show no count or size text.
                cb.CountAndTotalSizeOfCategoryItems = "";
                // A category gets a detail page if it is listed in the detail-page constants, or
                // if BigFolders has an entry for it even when it is not listed.
                cb.HasDetailPage = ConstValues.BackupCategoriesHasResultDetailPage.Any(c => c == result.Key);
                if (_backupResultInformations.BigFolders.ContainsKey(result.Key)) cb.HasDetailPage = true;

                resultCategoryBackedUpList.Add(cb);
            }

            // The last item is flagged after sorting, so the flag follows display order rather
            // than the order of FailedItemsBackedUp.
            CategoriesBackedUpList =
                new ObservableCollection<CategoryBackedUp>(resultCategoryBackedUpList.OrderBy(i => i.Category));
            if (CategoriesBackedUpList.Count > 0)
            {
                CategoriesBackedUpList[CategoriesBackedUpList.Count - 1].IsLastItem = true;
            }
        }

        private void GetIMList()
        {
            var imList = new ObservableCollection<ChatAppInfo>();
            foreach (var imName in _backupResultInformations.IMList)
            {
                imList.Add(new ChatAppInfo { Name = imName });
            }

            IMList = new ObservableCollection<ChatAppInfo>(imList.OrderBy(i => i.Name));
            if (IMList.Count > 0)
            {
                IMList[IMList.Count - 1].IsLastItem = true;
            }
        }

        private void GetLockedItemList()
        {
            int osVersion = GetOsVer();

            var itemBackedUpList = new List<ItemBackedUp>();

            foreach (var lockedItem in _backupResultInformations.LockedItems)
            {
                string itemName;
                string itemNameNew;

                // The newer name can replace the older one only when the item type appears in both
                // translation dictionaries.
                if (ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(lockedItem.ItemType, out itemName) &&
                    ConstValues.BackupItemTypeTranslationsNewDictionary.TryGetValue(lockedItem.ItemType, out itemNameNew))
                {
                    // At OS version 35 or higher every type takes the new name; at 34 all types
                    // except WiFi do; below 34, including the 0 from a missing version, the old
                    // name stays.
                    if (osVersion >= 35 || (osVersion >= 34 && lockedItem.ItemType != ItemType.WiFi))
                    {
                        itemName = itemNameNew;
                    }
                }

                var itemBackedUp = new ItemBackedUp()
                {
                    ItemType = lockedItem.ItemType,
                    ItemName = itemName.GetLocalized()
                };

                itemBackedUpList.Add(itemBackedUp);
            }

            // Sorting uses the ItemType enum value, not the localized name.
            LockedItemList = new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => i.ItemType));
            if (LockedItemList.Count > 0)
            {
                LockedItemList[LockedItemList.Count - 1].IsLastItem = true;
            }
        }

        private int GetOsVer()
        {
            var devInfo = _profileService.DevInfo;
            // A missing DevInfo or missing "OsVer" key yields 0. A value whose text is not an
            // integer makes int.Parse throw a FormatException.
            if (devInfo != null && devInfo.ContainsKey("OsVer"))
            {
                return int.Parse(devInfo["OsVer"]!.ToString());
            }

            return 0;
        }
    }
}
