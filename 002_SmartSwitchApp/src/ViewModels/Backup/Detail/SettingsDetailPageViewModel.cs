/*
 * Builds the list of settings items that were backed up successfully. The constructor does not run
 * CreateItemBackedUpList, so the caller must invoke it. It names each Settings_Category entry,
 * sorts the list and marks its final entry.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class SettingsDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;

    private ObservableCollection<ItemBackedUp> _itemBackedUpList;

    public SettingsDetailPageViewModel(
        IBackupResultInformations backupResultInformations,
        INavigationService navigationService)
    {
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
    }

    public void CreateItemBackedUpList()
    {
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();

        // Without a Settings_Category entry the property still receives an empty list, not null.
        if (_backupResultInformations.SucceededItemsBackedUp.TryGetValue(BnRCategory.Settings_Category, out var list))
        {
            foreach (var backupItemResult in list)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)backupItemResult.itemType;
                itemBackedUp.ItemName = "";

                // The first matching group takes precedence over the translation dictionary, so
                // several types in one group show the same name. A type that matches nothing keeps
                // an empty name.
                if (ItemAppSettings.Contains(itemBackedUp.ItemType))
                {
                    itemBackedUp.ItemName = "MNU_AppSettingsAndPermissions".GetLocalized();
                }
                else if (ItemPhoneSettings.Contains(itemBackedUp.ItemType))
                {
                    itemBackedUp.ItemName = "MNU_PhoneSettingsAndPermissions".GetLocalized();
                }
                else if (ItemPersonalSettings.Contains(itemBackedUp.ItemType))
                {
                    itemBackedUp.ItemName = "MNU_RuneStone".GetLocalized();
                }
                else if(ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(itemBackedUp.ItemType, out string itemName))
                {
                    itemBackedUp.ItemName = itemName.GetLocalized();
                }

                // Count and size are copied from the result, and the combined text stays empty.
                itemBackedUp.CountOfItem = backupItemResult.nItemCount;
                itemBackedUp.SizeOfItem = backupItemResult.fileSize;
                itemBackedUp.CountAndTotalSizeOfItem = "";
                itemBackedUpList.Add(itemBackedUp);
            }

            // Sorting follows each type's position in ItemCategorySettings. Types missing from it
            // get -1 and come first.
            itemBackedUpList = new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => System.Array.IndexOf(ItemCategorySettings, i.ItemType)));
            // Only the final entry after sorting gets IsLastItem.
            if (itemBackedUpList.Count > 0)
            {
                itemBackedUpList[itemBackedUpList.Count - 1].IsLastItem = true;
            }
        }

        ItemBackedUpList = itemBackedUpList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }

    public ObservableCollection<ItemBackedUp> ItemBackedUpList
    {
        get => _itemBackedUpList;
        set => SetProperty(ref _itemBackedUpList, value);
    }
}
