/*
 * Backs the settings backup page, which groups settings into Global, Connections and Personal.
 * When the category-loaded event delivers a dictionary keyed "global", "connection" and
 * "personal", the lists are filled on the UI thread. A snapshot is then taken, the all-selected
 * choice made before loading is reapplied and the counters are recomputed. SaveState and
 * RevertState store and restore clones of the three lists together with the all-selected flag.
 * GetSelectedInfo reports the ItemType of each selected setting.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static SmartSwitchApp.DataTypes.Collections.CollectionExtension;

namespace SmartSwitchApp.ViewModels.Backup
{
    public class SettingsPageViewModel : SelectableViewModelBase, ISelectable
    {
        /// <summary>
        /// Snapshot fields, written by SaveState and read back by RevertState.
        /// </summary>
        private ObservableCollection<Setting> _prevGlobal, _prevConnections, _prevPersonal;
        private bool _prevAllFileSelected;

        private ObservableCollection<Setting> _global;
        public ObservableCollection<Setting> Global
        {
            get => _global;
            set => SetProperty(ref _global, value);
        }

        private ObservableCollection<Setting> _connections;
        public ObservableCollection<Setting> Connections
        {
            get => _connections;
            set => SetProperty(ref _connections, value);
        }

        private ObservableCollection<Setting> _personal;
        public ObservableCollection<Setting> Personal
        {
            get => _personal;
            set => SetProperty(ref _personal, value);
        }

        public SettingsPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)BnRCategory.Settings_Category)
        {
            InitializeBase();
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void OnBnRCategoryLoadedEvent(object obj)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // If obj is not this dictionary, the lists keep their current values, but the
                // snapshot, selection and counter steps below still run.
                if (obj is Dictionary<string, ObservableCollection<Setting>> dictionary)
                {
                    if (dictionary.ContainsKey("global"))
                    {
                        Global = dictionary["global"];
                        Global[Global.Count - 1].IsLastItem = true;
                    }
                    else
                    {
                        // A missing key yields an empty collection rather than null, so later
                        // loops over the three lists have something to iterate.
                        Global = [];
                    }

                    if (dictionary.ContainsKey("connection"))
                    {
                        Connections = dictionary["connection"];
                        Connections[Connections.Count - 1].IsLastItem = true;
                    }
                    else
                    {
                        Connections = [];
                    }

                    if (dictionary.ContainsKey("personal"))
                    {
                        Personal = dictionary["personal"];
                        Personal[Personal.Count - 1].IsLastItem = true;
                    }
                    else
                    {
                        Personal = [];
                    }
                }

                // The snapshot is taken right after loading, before the remembered all-selected
                // choice is applied to the items.
                SaveState();
                // This reapplies the checkbox state the user set before the data arrived to every
                // supported setting.
                AllFileSelected = AllFileSelectedBeforeLoaded;
                SetAllFilesAsSelected(AllFileSelected);
                UpdateAllSelectedFilesTextboxState();

                IsLoadingData = false;
            });
        }

        /// <summary>
        /// Only supported settings change; unsupported ones keep whatever Selected value they had.
        /// </summary>
        public override void SetAllFilesAsSelected(bool isChecked)
        {
            List<ObservableCollection<Setting>> list =
            [
                Global, Connections, Personal
            ];

            foreach (ObservableCollection<Setting>? itemCollection in list)
            {
                foreach (Setting? item in itemCollection)
                {
                    if (item.IsSupported)
                        item.Selected = isChecked;
                }
            }
        }

        /// <summary>
        /// Unsupported settings are ignored for the count, the size and the all-selected flag. For
        /// example, supported settings of 1024 bytes (selected) and 512 bytes (not selected), plus
        /// one unsupported setting, give a count of 1, a total of 1024 and AllFileSelected false.
        /// With no supported settings, AllFileSelected stays true.
        /// </summary>
        public override void UpdateAllSelectedFilesTextboxState()
        {
            bool allFileSelected = true;
            ulong totalSize = 0;
            int itemsCount = 0;

            List<ObservableCollection<Setting>> list = [Global, Connections, Personal];
            foreach (var item in list.OrEmptyIfNull())
            {
                foreach (var setting in item.OrEmptyIfNull())
                {
                    if (!setting.IsSupported)
                        continue;

                    if (setting.Selected)
                    {
                        itemsCount++;
                        totalSize += setting.Size;
                    }
                    else
                        allFileSelected = false;
                }
            }
            
            SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), itemsCount);
            TotalSelectedFiles = Converters.SizeInBytesToHumanReadableConverter.Convert(totalSize);
            AllFileSelected = allFileSelected;
        }

        /// <summary>
        /// This has no IsSupported check, so a selected unsupported setting also counts.
        /// </summary>
        protected override bool IsSomethingsSelected()
        {
            return Global.Any(s => s.Selected) || Connections.Any(s => s.Selected) || Personal.Any(s => s.Selected);
        }

        public void SaveState()
        {
            _prevGlobal = Global?.Clone();
            _prevConnections = Connections?.Clone();
            _prevPersonal = Personal?.Clone();
            _prevAllFileSelected = AllFileSelected;
        }

        /// <summary>
        /// Clones of the snapshot are restored, so the snapshot itself stays untouched for a later
        /// revert. Setting AllFileSelectedBeforeLoaded means the next category load reapplies the
        /// reverted choice. The work is queued on the UI thread, so it completes asynchronously.
        /// </summary>
        public void RevertState()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                Global = _prevGlobal?.Clone();
                Connections = _prevConnections?.Clone();
                Personal = _prevPersonal?.Clone();
                AllFileSelected = _prevAllFileSelected;
                AllFileSelectedBeforeLoaded = _prevAllFileSelected;

                UpdateAllSelectedFilesTextboxState();
            });
        }

        /// <summary>
        /// Returns null while data is loading. Otherwise it returns the ItemType of every setting
        /// whose Selected is true, whether or not that setting is supported.
        /// </summary>
        public object GetSelectedInfo()
        {
            if (IsLoadingData) return null;

            List<ObservableCollection<Setting>> list = [Global, Connections, Personal];

            var selectedApps = new List<ItemType>();

            foreach (var item in list)
            {
                foreach (var setting in item.OrEmptyIfNull())
                {
                    if (setting.Selected)
                        selectedApps.Add(setting.ItemType);
                }
            }

            return selectedApps;
        }
    }
}
