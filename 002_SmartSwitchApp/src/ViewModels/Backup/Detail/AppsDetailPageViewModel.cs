/*
 * Builds the list of app-category items that backed up successfully, for a detail page.
 * GetItemBackedUpList reads the success results and application infos from the shared
 * backup-result service and turns each result into an ItemBackedUp. Ordinary items are sorted with
 * ItemCategoryAppsPriorityComparer, then application entries and clone entries are appended in
 * that order. The finished collection replaces ItemBackedUpList, which Initialize sets to an empty
 * list. NavigateGoBack hands control back to the navigation service.
 */
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using ItemType = SmartSwitchApp.Core.Models.BnRTypes.ItemType;


namespace SmartSwitchApp.ViewModels.Backup.Detail
{
    public class AppsDetailPageViewModel : ScopedViewModel
    {
        private readonly IBackupResultInformations _backupResultInformations;
        private readonly INavigationService _navigationService;
        private readonly IBnRService _bnrService;
        private ObservableCollection<ItemBackedUp> _itemBackedUpList;
        public ObservableCollection<ItemBackedUp> ItemBackedUpList
        {
            get => _itemBackedUpList;
            set => SetProperty(ref _itemBackedUpList, value);
        }

        public AppsDetailPageViewModel(IBackupResultInformations backupResultInformations, IBnRService bnrService, INavigationService navigationService)
        {
            _backupResultInformations = backupResultInformations;
            _navigationService = navigationService;
            _bnrService = bnrService;
            InitializeBase();
        }

        protected override void Initialize()
        {
            ItemBackedUpList = [];
        }

        /// <summary>
        /// Nothing in this class calls this method, so the list stays empty until it is invoked.
        /// Items go into three buckets so that ordinary items can be sorted while application and
        /// clone entries keep their own order and come last.
        /// </summary>
        public void GetItemBackedUpList()
        {
            ObservableCollection<ItemBackedUp> backupFinishedItems = [];
            ObservableCollection<ItemBackedUp> adaptiveList = [];
            ObservableCollection<ItemBackedUp> appList = [];

            // With no apps entry the page shows an empty list rather than failing.
            if (_backupResultInformations.SucceededItemsBackedUp.TryGetValue(BnRTypes.BnRCategory.Apps_Category, out List<Core.Models.BackupItemResult> backupFinishedList))
            {
                var appPkg = _backupResultInformations.ApplicationInfos;
                // Application and clone infos are excluded here because those two types are
                // handled by their own branches below.
                var allApps = appPkg.Where(wh => wh.ItemType != ItemType.Clone && wh.ItemType != ItemType.Application).ToList();

                foreach (var item in backupFinishedList)
                {
                    // The result stores the type as an int, which is cast back to the enum.
                    ItemType itemType = (ItemType)item.itemType;
                    if (itemType == ItemType.Clone)
                    {
                        var apks = appPkg.Where(wh => wh.ItemType == ItemType.Clone).ToList();
                        // Each Clone result rebuilds the whole clone list from the application
                        // infos, so a repeated Clone entry replaces the list rather than
                        // duplicating it.
                        appList = Get3rdAppList(apks);

                        // Orders by localized name, ignoring case, and falls back to the raw name
                        // when localization gives null or empty. For example, "zeta" and "Alpha"
                        // come out as Alpha, zeta.
                        appList = new ObservableCollection<ItemBackedUp>(appList.OrderBy(wh =>
                        {
                            var tempAppName = wh.ItemName.GetLocalized();
                            if (string.IsNullOrEmpty(tempAppName)) tempAppName = wh.ItemName;
                            return tempAppName;
                        }, StringComparer.OrdinalIgnoreCase));

                    }
                    else if (itemType == ItemType.Application)
                    {
                        // Only application infos with a positive Count are listed as backed up;
                        // those with Count 0 are the ones the failed-items page lists.
                        var apks = appPkg.Where(wh=> wh.ItemType == ItemType.Application && wh.Count > 0).ToList();
                        adaptiveList = Get3rdAppList(apks);
                    }
                    else
                    {
                        // The first info of the matching type supplies the display name and icon.
                        var backupItemInfo = allApps.Where(wh => wh.ItemType == itemType).FirstOrDefault();

                        string detailText = "";

                        if ((itemType == ItemType.Application) || (itemType == ItemType.Bookmark) || (itemType == ItemType.Playlist))
                            detailText = string.Format(CultureInfo.CurrentCulture, "MNU_Count_Items".GetLocalized(), item.nItemCount);

                        // Sizes below 1024 bytes add no size text. A bookmark result with 12 items
                        // and 500 bytes shows only the count text; with 2048 bytes it appends " /
                        // " and the converted size.
                        if (item.fileSize >= 1024) 
                        {
                            if (detailText != "")
                                detailText += " / ";
                            detailText += SizeInBytesToHumanReadableConverter.Convert(item.fileSize);
                        }

                        // The icon falls back to a generic one when the info's icon file is
                        // missing on disk.
                        backupFinishedItems.Add(new ItemBackedUp
                        {
                            ItemType = itemType,
                            ItemName = backupItemInfo.ItemName.GetLocalized(),
                            CountAndTotalSizeOfItem = detailText,
                            IconPath = System.IO.File.Exists(backupItemInfo.IconPath) ? backupItemInfo.IconPath : ImageHelper.GetSamsungIconPath(""),
                        });


                    }
                }

                //Sorting items List
                var priorityQueue = new PriorityQueue<ItemBackedUp, ItemBackedUp>(new ItemCategoryAppsPriorityComparer());
                // Each item is its own priority, so the order comes entirely from the comparer;
                // PriorityQueue keeps no insertion order among items the comparer rates equal.
                foreach (var item in backupFinishedItems)
                {
                    priorityQueue.Enqueue(item, item);
                }

                // Clear the list and add items in the order they are dequeued
                backupFinishedItems.Clear();
                while (priorityQueue.Count > 0)
                {
                    // Items dequeue in ascending order as the comparer defines it.
                    backupFinishedItems.Add(priorityQueue.Dequeue());
                }

                // Add additional items to the end of the list if needed
                foreach (var item in adaptiveList)
                {
                    // Application entries follow the sorted items, and clone apps come after them.
                    backupFinishedItems.Add(item);
                }

                foreach (var item in appList)
                {
                    backupFinishedItems.Add(item);
                }

                // Only the final entry of the combined list is flagged; an empty list is left as
                // is.
                if (backupFinishedItems.Count > 0)
                    backupFinishedItems[backupFinishedItems.Count - 1].IsLastItem = true;
            }
            // The new collection replaces the bound one as a whole, so calling this again discards
            // earlier results instead of merging with them.
            ItemBackedUpList = backupFinishedItems;
        }

        /// <summary>
        /// Maps each application info to a display item whose detail text is only the converted
        /// size; a missing icon file falls back to a fixed relative image path.
        /// </summary>
        private ObservableCollection<ItemBackedUp> Get3rdAppList(List<CategoryApplicationItemInfo> apks)
        {
            var appList = new ObservableCollection<ItemBackedUp>();
            var defaultIconPath = "../../../Assets/Images/Backup/AppInfoDefaultIcon.png";
            foreach (var apk in apks.OrEmptyIfNull())
            {
                appList.Add(new ItemBackedUp
                {
                    ItemType = apk.ItemType,
                    ItemName = apk.ItemName,
                    CountOfItem = apk.Count,
                    SizeOfItem = apk.Size,
                    CountAndTotalSizeOfItem = SizeInBytesToHumanReadableConverter.Convert(apk.Size),
                    IconPath = System.IO.File.Exists(apk.IconPath) ? apk.IconPath : defaultIconPath,
                });
            }
            return appList;
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }
    }
}
