/*
 * Drives the restore page for settings, grouped into global, connection and personal lists taken
 * from a BackupDataItem. FillContent loads the lists, marks the last entry of each, decides
 * whether the size is shown and then calls IsSelectAll to compute the totals. IsSelectAll recounts
 * the current selection, while SelectAll toggles the select-all flag and applies it to every
 * supported item. Both set the count text and size and publish a RestoreItemSelectionEvent for
 * Settings_Category. Items whose IsSupported is false are ignored by both.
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
    public class RestoreSettingPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IEventAggregator _eventAggregator;
        private string _selectedText;
        private double _size;
        private bool _isSizeShown;
        private bool _bSelectAll;
        /// <summary>
        /// The three groups; each is replaced with a new collection rather than cleared.
        /// </summary>
        private ObservableCollection<Setting> _global;
        private ObservableCollection<Setting> _connections;
        private ObservableCollection<Setting> _personal;


        public RestoreSettingPageViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
        {
            _navigationService = navigationService;
            _eventAggregator = eventAggregator;
            InitializeBase();
        }

        protected override void Initialize()
        {
            Global = new ObservableCollection<Setting>();
            Connections = new ObservableCollection<Setting>();
            Personal = new ObservableCollection<Setting>();
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        public void FillContent(object data)
        {
            // Reset before the type check, so a call with other data, or a backup missing a group,
            // leaves that group empty rather than showing the previous backup's entries.
            Global = new ObservableCollection<Setting>();
            Connections = new ObservableCollection<Setting>();
            Personal = new ObservableCollection<Setting>();

            if (data is not BackupDataItem settingData) return;
            var settings = settingData.Settings;
            // Each present group is expected to hold at least one entry; its last entry is flagged
            // IsLastItem.
            if (settings.ContainsKey("global"))
            {
                Global = settings["global"];
                Global[Global.Count - 1].IsLastItem = true;
            }

            if (settings.ContainsKey("connection"))
            {
                Connections = settings["connection"];
                Connections[Connections.Count - 1].IsLastItem = true;
            }

            if (settings.ContainsKey("personal"))
            {
                Personal = settings["personal"];
                Personal[Personal.Count - 1].IsLastItem = true;
            }

            // Size is hidden only for old-format data (DATA_TYPE_OLD).
            IsSelectedSizeShown = settingData.DataType != BackupDataType.DATA_TYPE_OLD;
            // Totals and the select-all state are derived from the Selected flags already in the
            // loaded items.
            IsSelectAll();
        }

        /// <summary>
        /// Recomputes state without changing any selection. Example: supported items of size 10, 20
        /// and 30 with the first two selected give count 2, size 30 and select-all off; all three
        /// selected gives count 3, size 60 and select-all on.
        /// </summary>
        public void IsSelectAll()
        {
            var selectAll = true;
            ulong size = 0;
            var count = 0;
            var settingsCategories = new List<ObservableCollection<Setting>>();
            settingsCategories.Add(Global);
            settingsCategories.Add(Connections);
            settingsCategories.Add(Personal);
            foreach (var category in settingsCategories.OrEmptyIfNull())
            {
                foreach (var item in category.OrEmptyIfNull())
                {
                    if (!item.IsSupported) continue;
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
            // With no supported item selected the box stays unchecked, even when there is nothing
            // to select at all.
            IsSelectAllChecked = count > 0 ? selectAll : false;
            SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), count);
            SelectedSize = size;
            // Published on a thread-pool task, so the method can return before listeners handle
            // the event; IsSelected is true only when at least one item counts.
            Task.Run(() =>
                _eventAggregator.Publish(
                    new RestoreItemSelectionEvent
                    {
                        Category = (int)BnRCategory.Settings_Category,
                        CountOfCategory = count,
                        SizeOfCategory = size,
                        IsSelected = count > 0
                    }));
        }

        /// <summary>
        /// Flips IsSelectAllChecked first and then copies the new value onto every supported item,
        /// so a second call undoes the first. Unsupported items keep their own Selected flag and
        /// add nothing to the totals.
        /// </summary>
        public void SelectAll()
        {
            IsSelectAllChecked = !IsSelectAllChecked;
            ulong size = 0;
            var count = 0;
            var settingsCategories = new List<ObservableCollection<Setting>>();
            settingsCategories.Add(Global);
            settingsCategories.Add(Connections);
            settingsCategories.Add(Personal);
            foreach (var category in settingsCategories.OrEmptyIfNull())
            {
                foreach (var item in category.OrEmptyIfNull())
                {
                    if (!item.IsSupported) continue;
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
                        Category = (int)BnRCategory.Settings_Category,
                        CountOfCategory = count,
                        SizeOfCategory = size,
                        IsSelected = count > 0
                    }));
        }

        public string SelectedItemsCount
        {
            get => _selectedText;
            set => SetProperty(ref _selectedText, value);
        }
        /// <summary>
        /// Sum of Size over counted items; the ulong total is widened to double on assignment.
        /// </summary>
        public double SelectedSize
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }
        public bool IsSelectedSizeShown
        {
            get => _isSizeShown;
            set => SetProperty(ref _isSizeShown, value);
        }
        public bool IsSelectAllChecked
        {
            get => _bSelectAll;
            set => SetProperty(ref _bSelectAll, value);
        }

        public ObservableCollection<Setting> Global {
            get => _global;
            set => SetProperty(ref _global, value);
        }

        public ObservableCollection<Setting> Connections
        {
            get => _connections;
            set => SetProperty(ref _connections, value);
        }

        public ObservableCollection<Setting> Personal
        {
            get => _personal;
            set => SetProperty(ref _personal, value);
        }

    }
}
