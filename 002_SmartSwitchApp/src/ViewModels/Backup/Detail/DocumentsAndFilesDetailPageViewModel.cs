/*
 * Builds the list of document and file item types that were backed up successfully, each with a
 * localized count and a readable total size. Initialize caches the localized count format that
 * GetItemBackedUpList formats with, so the list should be built after Initialize.
 * GetItemBackedUpList reads the DocFiles category from the succeeded results, converts the
 * entries, orders them by ItemCategoryDocFiles and flags the final one. NavigateGoBack hands back
 * navigation to the navigation service.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class DocumentsAndFilesDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;
    private ObservableCollection<ItemBackedUp> _itemBackedUpList;
    private string _items;

    public DocumentsAndFilesDetailPageViewModel(IBackupResultInformations backupResultInformations,
        INavigationService navigationService)
    {
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
        InitializeBase();
    }

    protected override void Initialize()
    {
        _items = "MNU_Count_Items".GetLocalized();
    }

    public ObservableCollection<ItemBackedUp> ItemBackedUpList
    {
        get => _itemBackedUpList;
        set => SetProperty(ref _itemBackedUpList, value);
    }

    public ObservableCollection<ItemBackedUp> GetItemBackedUpList()
    {
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();

        // With TryGetValue, a missing DocFiles category returns an empty list instead of throwing.
        if (_backupResultInformations.SucceededItemsBackedUp.TryGetValue(BnRCategory.DocFiles_Category,
                out var backedUp))
        {
            foreach (var item in backedUp)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)item.itemType;
                itemBackedUp.CountOfItem = item.nItemCount;
                itemBackedUp.SizeOfItem = item.fileSize;
                // The cached format gets the item count in its first placeholder and is formatted
                // with the current culture.
                var countOfItem = string.Format(CultureInfo.CurrentCulture, _items, itemBackedUp.CountOfItem);
                var totalSizeOfItem = SizeInBytesToHumanReadableConverter.Convert(itemBackedUp.SizeOfItem);
                var bindableAttributeString = countOfItem + " / " + totalSizeOfItem;
                itemBackedUp.CountAndTotalSizeOfItem = bindableAttributeString;
                itemBackedUpList.Add(itemBackedUp);
            }

            // Entries sort by their index in ItemCategoryDocFiles; a type not in that array gets
            // -1 and comes first, and entries with the same index keep their input order.
            itemBackedUpList = new ObservableCollection<ItemBackedUp>(
                itemBackedUpList.OrderBy(i => Array.IndexOf(ItemCategoryDocFiles, i.ItemType)));

            // The flag is set after sorting, so it marks the last row in display order.
            itemBackedUpList[^1].IsLastItem = true;
        }

        return itemBackedUpList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }
}
