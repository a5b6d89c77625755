/*
 * Builds the failed-backup detail for the Settings category as two lists drawn from the same
 * FailedItemsBackedUp entries. CreateFailedItemList and CreateNodataItemList differ only in the
 * status they leave out. The constructor runs neither, so the caller invokes each. Names come from
 * the settings group or from the translation dictionary, and each list is sorted by
 * ItemCategorySettings with its final entry flagged. Initialize sets the description text.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class SettingsFailedDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;
    
    private string _descriptionText;
    private ObservableCollection<ItemBackedUp> _failedItemList;
    private ObservableCollection<ItemBackedUp> _nodataItemList;
    public SettingsFailedDetailPageViewModel(
        IBackupResultInformations backupResultInformations,
        INavigationService navigationService)
    {
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
        InitializeBase();
    }

    protected override void Initialize()
    {
        // The description joins two localized messages with a single space.
        DescriptionText = "MSG_BackupResultFailedDescription7".GetLocalized() + " " + "MSG_BackupResultFailedDescription2".GetLocalized();
    }

    /// <summary>
    /// Keeps every entry whose status is not 5. With statuses 3, 5, 7 the list gets the 3 and the
    /// 7.
    /// </summary>
    public void CreateFailedItemList()
    {
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();

        foreach (var backupItemResult in _backupResultInformations.FailedItemsBackedUp[BnRCategory.Settings_Category])
        {
            if (backupItemResult.bnrStatus != 5)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)backupItemResult.itemType;
                itemBackedUp.ItemName = "";
                
                // Group membership is checked before the translation dictionary, and the first
                // match names the item. A type that matches nothing keeps an empty name.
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
                else if(ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(itemBackedUp.ItemType, out string? itemName))
                {
                    itemBackedUp.ItemName = itemName.GetLocalized();
                }

                itemBackedUpList.Add(itemBackedUp);
            }
        }

        // Types missing from ItemCategorySettings get index -1 and sort ahead of the listed ones,
        // keeping their original order.
        itemBackedUpList = new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => System.Array.IndexOf(ItemCategorySettings, i.ItemType)));
        // The flag is set after sorting, so it marks the entry the page shows last.
        if (itemBackedUpList.Count > 0)
        {
            itemBackedUpList[itemBackedUpList.Count - 1].IsLastItem = true;
        }
        FailedItemList = itemBackedUpList;
    }

    /// <summary>
    /// Keeps every entry whose status is not 3. With statuses 3, 5, 7 the list gets the 5 and the
    /// 7, so the 7 also sits in FailedItemList.
    /// </summary>
    public void CreateNodataItemList()
    {
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();

        foreach (var backupItemResult in _backupResultInformations.FailedItemsBackedUp[BnRCategory.Settings_Category])
        {
            if (backupItemResult.bnrStatus != 3)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)backupItemResult.itemType;
                itemBackedUp.ItemName = "";
                
                // Naming follows the same group-first order as in CreateFailedItemList.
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
                else if(ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(itemBackedUp.ItemType, out string? itemName))
                {
                    itemBackedUp.ItemName = itemName.GetLocalized();
                }

                itemBackedUpList.Add(itemBackedUp);
            }
        }

        // Sorted and flagged exactly as in CreateFailedItemList.
        itemBackedUpList = new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => System.Array.IndexOf(ItemCategorySettings, i.ItemType)));
        if (itemBackedUpList.Count > 0)
        {
            itemBackedUpList[itemBackedUpList.Count - 1].IsLastItem = true;
        }
        NodataItemList = itemBackedUpList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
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
}
