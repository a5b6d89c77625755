/*
 * Builds the two lists of a failed-backup detail page for the multimedia category held in
 * CategoryType, both from the backup result's FailedItemsBackedUp entries. UpdateItemList must run
 * after CategoryType is set. It fills FailedItemList, which starts with that category's big
 * folders, and NodataItemList. Initialize only sets the description text.
 */
using System.Linq;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.IO;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class MultimediaBaseFailedDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;
    
    /// <summary>
    /// Writing this public field directly skips the change notification that the CategoryType
    /// setter raises.
    /// </summary>
    public BnRCategory _categoryType;
    private string _descriptionText;
    private ObservableCollection<ItemBackedUp> _failedItemList;
    private ObservableCollection<ItemBackedUp> _nodataItemList;

    public MultimediaBaseFailedDetailPageViewModel(
        IBackupResultInformations backupResultInformations,
        INavigationService navigationService)
    {
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
        InitializeBase();
    }

    protected override void Initialize()
    {
        DescriptionText = "MSG_BackupResultFailedDescription7".GetLocalized() + " " + "MSG_BackupResultFailedDescription2".GetLocalized();
    }

    protected void UpdateItemList()
    {
        // Both lists read the same entries and differ only in the status they leave out, so an
        // entry whose status is neither 5 nor 3 appears in both.
        FailedItemList = GetItemList();
        NodataItemList = GetItemList(false);
    }

    private ObservableCollection<ItemBackedUp> GetItemList(bool IsFailedItem=true)
    {
        // Entries with this status are left out. With statuses 3, 5, 3 the failed list gets the
        // two 3s and the other list gets the 5.
        var nDataStatus = IsFailedItem ? 5 : 3;
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();
        var folderList = new ObservableCollection<ItemBackedUp>();

        // Big folders go only into the failed list, sorted by folder name, with the full path kept
        // in IconPath. A path that ends in a separator gives an empty name.
        if (IsFailedItem && _backupResultInformations.BigFolders.TryGetValue(_categoryType, out var list))
        {
            foreach (var folder in list)
            {
                var item = new ItemBackedUp();
                item.ItemName = Path.GetFileName(folder.FolderPath);
                item.IconPath = folder.FolderPath;
                folderList.Add(item);
            }
            folderList = new ObservableCollection<ItemBackedUp>(folderList.OrderBy(i => i.ItemName));
        }

        foreach (var backupItemResult in _backupResultInformations.FailedItemsBackedUp[_categoryType])
        {
            if (backupItemResult.bnrStatus != nDataStatus)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)backupItemResult.itemType;

                // Types without a translation keep an empty name.
                if (ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(itemBackedUp.ItemType, out string itemName))
                {
                    itemBackedUp.ItemName = itemName.GetLocalized();
                }
                else
                {
                    itemBackedUp.ItemName = "";
                }

                itemBackedUpList.Add(itemBackedUp);
            }
        }

        // Items follow their position in ItemCategoryMultimediaFiles. Types missing from it get
        // index -1 and sort first, keeping their original order because OrderBy is stable.
        itemBackedUpList = new ObservableCollection<ItemBackedUp>(itemBackedUpList.OrderBy(i => System.Array.IndexOf(ItemCategoryMultimediaFiles, i.ItemType)));
        foreach (var item in itemBackedUpList)
        {
            folderList.Add(item);
        }

        // The flag lands on the final entry, which is a folder when no item entries follow the
        // folders.
        if (folderList.Count > 0)
        {
            folderList[folderList.Count - 1].IsLastItem = true;
        }
        return folderList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }

    public BnRCategory CategoryType
    {
        get => _categoryType;
        set => SetProperty(ref _categoryType, value);   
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
