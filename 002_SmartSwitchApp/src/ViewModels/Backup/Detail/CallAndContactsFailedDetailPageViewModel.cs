/*
 * Splits the call and contacts entries from the failed backup results into two lists, keyed on
 * each entry's bnrStatus, and exposes a localized description for the page. Both getters read the
 * same failed-results list and copy only the item type. They differ in which status they skip and
 * in how they sort, and each flags its final row when the list is not empty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class CallAndContactsFailedDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;
    private string _items;
    private string _descriptionText;

    private ObservableCollection<ItemBackedUp> _failedItemList;
    private ObservableCollection<ItemBackedUp> _nodataItemList;

    public CallAndContactsFailedDetailPageViewModel(IBackupResultInformations backupResultInformations,
        INavigationService navigationService)
    {
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
        InitializeBase();
    }

    protected override void Initialize()
    {
        _items = "MNU_Count_Items".GetLocalized();
        DescriptionText = "MSG_BackupResultFailedDescription7".GetLocalized() + " " +
                          "MSG_BackupResultFailedDescription2".GetLocalized();
    }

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

    public ObservableCollection<ItemBackedUp> GetFailedItemList()
    {
        // The indexer throws KeyNotFoundException when the failed results have no
        // CallContacts_Category entry.
        var itemFailedList = _backupResultInformations.FailedItemsBackedUp[BnRCategory.CallContacts_Category];
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();
        foreach (var item in itemFailedList)
        {
            // Status 5 entries are left out here; GetNodataItemList skips status 3 instead. An
            // entry with any other status therefore appears in both lists.
            if (item.bnrStatus == 5)
                continue;

            var itemBackedUp = new ItemBackedUp();
            itemBackedUp.ItemType = (ItemType)item.itemType;
            itemBackedUpList.Add(itemBackedUp);
        }

        // Ordering follows each type's position in ItemCategoryCallContacts; a type not in that
        // array gets index -1 and sorts first.
        itemBackedUpList = new ObservableCollection<ItemBackedUp>(
            itemBackedUpList.OrderBy(i => Array.IndexOf(ItemCategoryCallContacts, i.ItemType)));

        // The count check lets an all-skipped or empty source return an empty list without
        // indexing it.
        if (itemBackedUpList.Count > 0)
        {
            itemBackedUpList[^1].IsLastItem = true;
        }

        return itemBackedUpList;
    }

    public ObservableCollection<ItemBackedUp> GetNodataItemList()
    {
        var notExistFailedItemList = _backupResultInformations.FailedItemsBackedUp[BnRCategory.CallContacts_Category];
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();
        foreach (var item in notExistFailedItemList)
        {
            // Skips status 3 entries, which GetFailedItemList shows; status 5 entries are kept
            // here.
            if (item.bnrStatus == 3)
                continue;

            var itemBackedUp = new ItemBackedUp();
            itemBackedUp.ItemType = (ItemType)item.itemType;
            itemBackedUpList.Add(itemBackedUp);
        }

        // Unlike GetFailedItemList, this list sorts by the ItemType enum values, not by the
        // category array order.
        itemBackedUpList =
            new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => i.ItemType));

        if (itemBackedUpList.Count > 0)
        {
            itemBackedUpList[^1].IsLastItem = true;
        }

        return itemBackedUpList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }
}
