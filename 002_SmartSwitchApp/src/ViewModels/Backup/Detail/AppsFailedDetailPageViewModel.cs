/*
 * Builds the two lists shown for apps-category items that did not back up: items that failed and
 * items that had no data. FillContent reads FailedItemsBackedUp from the shared backup-result
 * service once per list and splits the entries on STATUS_NODATA. Failed items are sorted with
 * ItemCategoryAppsPriorityComparer and followed by application entries. Their display names depend
 * on the OS version read from the profile service's DevInfo. Initialize sets the description text
 * and the empty lists that FillContent later replaces.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using ItemType = SmartSwitchApp.Core.Models.BnRTypes.ItemType;

namespace SmartSwitchApp.ViewModels.Backup.Detail
{
    public class AppsFailedDetailPageViewModel : ScopedViewModel
    {
        private readonly IBackupResultInformations _backupResultInformations;
        private readonly INavigationService _navigationService;
        private readonly IProfileService _profileService;
        private string _descriptionText;
        private ObservableCollection<ItemBackedUp> _failedItemList;
        private ObservableCollection<ItemBackedUp> _nodataItemList;
        public string DescriptionText
        {
            get => _descriptionText;
            set => SetProperty(ref _descriptionText, value);
        }
        public ObservableCollection<ItemBackedUp> FailedItemList
        {
            get => _failedItemList;
            set => SetProperty(ref _failedItemList, value);
        }

        public ObservableCollection<ItemBackedUp> NodataItemList
        {
            get => _nodataItemList;
            set => SetProperty(ref _nodataItemList, value);
        }

        public AppsFailedDetailPageViewModel(IBackupResultInformations backupResultInformations, INavigationService navigationService, IProfileService profileService)
        {
            _backupResultInformations = backupResultInformations;
            _navigationService = navigationService;
            _profileService = profileService;
            InitializeBase();
        }

        protected override void Initialize()
        {
            // The description joins two localized messages with a single space.
            DescriptionText = "MSG_BackupResultFailedDescription7".GetLocalized() + " " + "MSG_BackupResultFailedDescription2".GetLocalized();

            FailedItemList = [];
            NodataItemList = [];
        }

        /// <summary>
        /// Both lists come from the same FailedItemsBackedUp entry. Assigning the properties gives
        /// the view new collections rather than changed ones.
        /// </summary>
        public void FillContent()
        {
            FailedItemList = GetFailedItemList();
            NodataItemList = GetNodataItemList();
        }

        private ObservableCollection<ItemBackedUp> GetFailedItemList()
        {
            // The version is read once per call, so every item in one build uses the same value;
            // it is 0 when DevInfo lacks OsVer.
            int osVer = GetOsVer();

            ObservableCollection<ItemBackedUp> failedItemList = [];
            ObservableCollection<ItemBackedUp> adaptiveList = [];

            // The indexer throws when there is no apps entry; unlike the success page
            // there is no TryGetValue guard.
            foreach (var item in _backupResultInformations.FailedItemsBackedUp[BnRTypes.BnRCategory.Apps_Category])
            {
                // STATUS_NODATA results are left to GetNodataItemList, so each failed result lands
                // in only one of the two lists.
                if (item.bnrStatus != (int)BnRItemStatus.STATUS_NODATA)
                {
                    ItemType itemType = (ItemType)item.itemType;
                  
                    if (itemType == ItemType.Application)
                    {
                        // Application infos with Count 0 are listed as failed, the counterpart of
                        // the Count > 0 filter on the success page. adaptiveList is not reset
                        // between results, so a second Application result would add the same infos
                        // again.
                        foreach (var st in _backupResultInformations.ApplicationInfos.Where(wh => wh.ItemType == ItemType.Application && wh.Count == 0).ToList())
                        {
                            adaptiveList.Add(new ItemBackedUp
                            {
                                ItemType = st.ItemType,
                                ItemName = st.ItemName,
                            });
                        }
                        // When there are no zero-count infos, one entry with a fixed English name
                        // is added so that the failure still shows.
                        if (adaptiveList.Count == 0) {
                            adaptiveList.Add(new ItemBackedUp
                            {
                                ItemType = ItemType.Application,
                                ItemName = "Adaptive Apps",
                            });
                        }
                    }
                    else
                    {
                        // The version rules below apply only when the type has a key in both
                        // translation dictionaries; otherwise the key from the first lookup is
                        // used as is.
                        if (ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(itemType, out var itemBnrKey)
                            && ConstValues.BackupItemTypeTranslationsNewDictionary.TryGetValue(itemType, out var newKey))
                        {
                            // For example, osVer 35 picks the new key for every type, and osVer 34
                            // picks it for all types but GalaxyWatch4. Below that only KidsMode
                            // changes: MNU_SamsungKids at 29 or above, MNU_KidsHome at 28. Other
                            // types keep the original key.
                            if (osVer >= 35 || (osVer >= 34 && itemType != ItemType.GalaxyWatch4))
                            {
                                itemBnrKey = newKey;
                            }
                            else if (itemType == ItemType.KidsMode)
                            {
                                if (osVer >= 29) itemBnrKey = "MNU_SamsungKids";
                                else if (osVer >= 28) itemBnrKey = "MNU_KidsHome";
                            }
                        }

                        failedItemList.Add(new ItemBackedUp
                        {
                            ItemType = itemType,
                            ItemName = itemBnrKey.GetLocalized()
                        });
                    }
                }
            }

            //Sorting items List
            var priorityQueue = new PriorityQueue<ItemBackedUp, ItemBackedUp>(new ItemCategoryAppsPriorityComparer());
            foreach (var item in failedItemList)
            {
                // Each item is its own priority, so the order comes from
                // ItemCategoryAppsPriorityComparer; items it rates equal have no guaranteed
                // relative order.
                priorityQueue.Enqueue(item, item);
            }

            // Clear the list and add items in the order they are dequeued
            failedItemList.Clear();
            while (priorityQueue.Count > 0)
            {
                failedItemList.Add(priorityQueue.Dequeue());
            }

            // Add additional items to the end of the list if needed
            foreach (var item in adaptiveList)
            {
                // Application entries follow the sorted items, in the order of ApplicationInfos.
                failedItemList.Add(item);
            }


            // Only the final entry is flagged; an empty list gets no flag.
            if (failedItemList.Count > 0)
                failedItemList[failedItemList.Count - 1].IsLastItem = true;

            return failedItemList;
        }

        /// <summary>
        /// Builds the no-data list in source order without sorting; a type with no translation key
        /// keeps an unset name.
        /// </summary>
        private ObservableCollection<ItemBackedUp> GetNodataItemList()
        {
            ObservableCollection<ItemBackedUp> nodataItemList = [];

            foreach (var item in _backupResultInformations.FailedItemsBackedUp[BnRTypes.BnRCategory.Apps_Category])
            {
                if (item.bnrStatus == (int)BnRItemStatus.STATUS_NODATA)
                {
                    ItemBackedUp temp = new ItemBackedUp();

                    temp.ItemType = (ItemType)item.itemType;

                    if (ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(temp.ItemType, out string localizedName))
                    {
                        temp.ItemName = string.Format(CultureInfo.CurrentCulture, localizedName.GetLocalized());
                    }
                    nodataItemList.Add(temp);
                }
            }

            if (nodataItemList.Count > 0)
                nodataItemList[nodataItemList.Count - 1].IsLastItem = true;

            return nodataItemList;
        }
        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        /// <summary>
        /// Returns 0 when DevInfo is null or has no OsVer key; a value that is not integer text
        /// makes int.Parse throw.
        /// </summary>
        private int GetOsVer()
        {
            JObject DevInfo = _profileService.DevInfo;

            if (DevInfo != null && DevInfo.ContainsKey("OsVer"))
            {
                return int.Parse((DevInfo["OsVer"]).ToString());
            }
            return 0;
        }
    }
}
