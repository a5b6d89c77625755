/*
 * Drives the restore page for wearable data, held in two lists, watch backups and wearable
 * plugins, taken from a BackupDataItem. FillContent loads the lists and marks their last entries,
 * then IsSelectAll derives the count text, total size and select-all flag from the items' Selected
 * flags. SelectAll toggles the flag and applies it to every item. Both publish a
 * RestoreItemSelectionEvent for GalaxyWearable_Category. There is no support check, so every item
 * in both lists counts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreWearablePageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IEventAggregator _eventAggregator;
        private string _selectedText;
        private double _size;
        private bool _bSelectAll;
        private ObservableCollection<Wearable> _watchBackups;
        private ObservableCollection<Wearable> _wearablePlugin;


        public RestoreWearablePageViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
        {
            _navigationService = navigationService;
            _eventAggregator = eventAggregator;
            InitializeBase();
        }

        protected override void Initialize()
        {
            WatchBackups = new ObservableCollection<Wearable>();
            WearablePlugin = new ObservableCollection<Wearable>();
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        public void FillContent(object data)
        {
            // Returns before touching the lists, so other data leaves the previous lists in place.
            if (data is not BackupDataItem wearableData) return;
            var wearables = wearableData.Wearables;
            // Reset per group so a backup without that key shows an empty list instead of the
            // earlier one; a present group is expected to hold at least one entry, and its last
            // entry gets IsLastItem.
            WatchBackups = new ObservableCollection<Wearable>();
            if (wearables.ContainsKey("watchBackup"))
            {
                WatchBackups = wearables["watchBackup"];
                WatchBackups[WatchBackups.Count - 1].IsLastItem = true;
            }

            WearablePlugin = new ObservableCollection<Wearable>();
            if (wearables.ContainsKey("wearablePlugin"))
            {
                WearablePlugin = wearables["wearablePlugin"];
                WearablePlugin[WearablePlugin.Count - 1].IsLastItem = true;
            }

            IsSelectAll();
        }
        
        /// <summary>
        /// Only reads the flags. Example: three items of size 5, 7 and 8 with the first two
        /// selected give count 2, size 12 and select-all off.
        /// </summary>
        public void IsSelectAll()
        {
            var selectAll = true;
            ulong size = 0;
            var count = 0;
            var wearableCategories = new List<ObservableCollection<Wearable>>();

            wearableCategories.Add(WatchBackups);
            wearableCategories.Add(WearablePlugin);
            foreach (var category in wearableCategories.OrEmptyIfNull())
            {
                foreach (var item in category.OrEmptyIfNull())
                {
                    if (item.Selected)
                    {
                        count++;
                        size += item.Size;
                    }
                    else
                    {
                        selectAll = false;
                    }
                }
            }
            // Zero selected items, including when both lists are empty, leaves the select-all box
            // unchecked.
            IsSelectAllChecked = count > 0 ? selectAll : false;
            SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), count);
            SelectedSize = size;
            // Posted on a thread-pool task, so listeners may run after this method returns; the
            // category counts as selected when any item is.
            Task.Run(() =>
                _eventAggregator.Publish(
                    new RestoreItemSelectionEvent
                    {
                        Category = (int)BnRCategory.GalaxyWearable_Category,
                        IsSelected = count > 0,
                        SizeOfCategory = size,
                        CountOfCategory = count
                    }));
        }

        /// <summary>
        /// Toggles IsSelectAllChecked before the loop and writes it to every item in both lists, so
        /// the totals cover either all items or none; for the sizes above, checking gives count 3
        /// and size 20.
        /// </summary>
        public void SelectAll()
        {
            IsSelectAllChecked = !IsSelectAllChecked;
            ulong size = 0;
            var count = 0;
            var wearableCategories = new List<ObservableCollection<Wearable>>();
            wearableCategories.Add(WatchBackups);
            wearableCategories.Add(WearablePlugin);

            foreach (var category in wearableCategories.OrEmptyIfNull())
            {
                foreach (var item in category.OrEmptyIfNull())
                {
                    item.Selected = IsSelectAllChecked;
                    if (item.Selected)
                    {
                        count++;
                        size += item.Size;
                    }
                }
            }

            SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), count);
            SelectedSize = size;
            Task.Run(() =>
                _eventAggregator.Publish(
                    new RestoreItemSelectionEvent
                    {
                        Category = (int)BnRCategory.GalaxyWearable_Category,
                        IsSelected = count > 0,
                        SizeOfCategory = size,
                        CountOfCategory = count
                    }));
        }

        public string SelectedItemsCount
        {
            get => _selectedText;
            set => SetProperty(ref _selectedText, value);
        }
        /// <summary>
        /// Total Size of selected items, converted from the ulong sum to double.
        /// </summary>
        public double SelectedSize
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }

        public bool IsSelectAllChecked
        {
            get => _bSelectAll;
            set => SetProperty(ref _bSelectAll, value);
        }

        public ObservableCollection<Wearable> WatchBackups {
            get => _watchBackups;
            set => SetProperty(ref _watchBackups, value);
        }

        public ObservableCollection<Wearable> WearablePlugin
        {
            get => _wearablePlugin;
            set => SetProperty(ref _wearablePlugin, value);
        }

    }
}
