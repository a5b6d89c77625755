/*
 * Builds the list of audio item types that were backed up successfully, each paired with a
 * localized item count and a readable total size for display. Initialize caches the localized
 * count format that GetItemBackedUpList passes to string.Format, so the list should be built only
 * after Initialize has run. GetItemBackedUpList reads the Audio category from the succeeded backup
 * results, converts each entry, orders the entries by ItemCategoryAudio and flags the final one.
 * NavigateGoBack hands back navigation to the navigation service.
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

public class AudioDetailPageViewModel : ScopedViewModel
{
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;

    private ObservableCollection<ItemBackedUp> _itemBackedUpList;
    private string _items;

    public AudioDetailPageViewModel(IBackupResultInformations backupResultInformations,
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

        // TryGetValue means a missing Audio category gives an empty list instead of throwing.
        if (_backupResultInformations.SucceededItemsBackedUp.TryGetValue(BnRCategory.Audio_Category,
                out var backedUp))
        {
            foreach (var item in backedUp)
            {
                var itemBackedUp = new ItemBackedUp();
                itemBackedUp.ItemType = (ItemType)item.itemType;
                itemBackedUp.CountOfItem = item.nItemCount;
                itemBackedUp.SizeOfItem = item.fileSize;
                // The cached format gets the item count in its first placeholder and is formatted
                // with the current culture, so digit grouping follows the user's locale.
                var countOfItem = string.Format(CultureInfo.CurrentCulture, _items, itemBackedUp.CountOfItem);
                var totalSizeOfItem = SizeInBytesToHumanReadableConverter.Convert(itemBackedUp.SizeOfItem);
                var bindableAttributeString = countOfItem + " / " + totalSizeOfItem;
                itemBackedUp.CountAndTotalSizeOfItem = bindableAttributeString;
                itemBackedUpList.Add(itemBackedUp);
            }

            // Entries are ordered by their position in ItemCategoryAudio; a type not in that array
            // gets index -1 and sorts ahead of every listed type.
            itemBackedUpList = new ObservableCollection<ItemBackedUp>(
                itemBackedUpList.OrderBy(i => Array.IndexOf(ItemCategoryAudio, i.ItemType)));

            // The flag is set only after sorting, so it marks the last row in display order, not
            // the last entry the backup results returned.
            itemBackedUpList[^1].IsLastItem = true;
        }

        return itemBackedUpList;
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }
}
