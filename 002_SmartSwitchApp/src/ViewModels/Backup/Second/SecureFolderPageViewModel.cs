/*
 * Lists the protected-folder items of the chosen Apps entry and keeps that entry's size, selected
 * flag and description in step with the selection. Setting Apps picks the entry. App then hands
 * its SecureFolders to the SecureFolders setter and flags the last item. That setter recomputes
 * the counters, repairs icon paths and clears the loading flag. Later selection changes go through
 * SetAllFilesAsSelected and UpdateAllSelectedFilesTextboxState, which write their results back
 * onto App.
 */
using SmartSwitchApp.Core.IServices;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using static SmartSwitchApp.Core.Models.BnRTypes.ItemType;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using System.Globalization;
using static SmartSwitchApp.DataTypes.Collections.CollectionExtension;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Models.Backup;

namespace SmartSwitchApp.ViewModels.Backup.Second
{
    /// <summary>
    /// Second-level page listing the protected-folder items of the single SecureFolder_Self entry in
    /// Apps, and writing the selection back onto that entry.
    /// </summary>
    public class SecureFolderPageViewModel : SelectableViewModelBase
    {
        private readonly INavigationService _navigationService;

        public SecureFolderPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, INavigationService navigationService, IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)BnRCategory.Apps_Category)
        {
            _navigationService = navigationService;
            InitializeBase();
        }

        protected override void Initialize()
        {
            // _items is a localized format string, filled with the number of selected folders in
            // UpdateAllSelectedFilesTextboxState.
            _items = "MSG_Selected".GetLocalized();
            CategoryDescriptionText = $"{"MSG_Select_ItemsToBackup".GetLocalized()} {"MSG_AppsDataCantBring2".GetLocalized()}";
            // The all-selected checkbox starts checked before any data arrives.
            AllFileSelected = true;
        }

        private ObservableCollection<Securefolder> _secureFolders;
        public ObservableCollection<Securefolder> SecureFolders
        {
            get => _secureFolders;
            set
            {
                SetProperty(ref _secureFolders, value);
                // A null collection keeps the page loading and skips the counters and icon checks,
                // since both need items.
                if (_secureFolders == null)
                {
                    IsLoadingData = true;
                    return;
                }
                UpdateAllSelectedFilesTextboxState();
                CheckFileExits();
                // _secureFolders is non-null at this point, so this always clears the loading
                // flag.
                IsLoadingData = _secureFolders == null;
            }
        }

        /// <summary>
        /// Icons under the bundled Images/Backup/SecureFolder path are left alone. Any other icon
        /// whose file is missing falls back to the item's Name for QuavilorApp items, and to an
        /// empty string for all others.
        /// </summary>
        public void CheckFileExits()
        {
            foreach (Securefolder folder in SecureFolders.OrEmptyIfNull())
            {
                if (folder.IconPath.Contains("Images/Backup/SecureFolder")) continue;

                if (!File.Exists(folder.IconPath))
                {
                    if (folder.AppType == AppType.QuavilorApp)
                    {
                        folder.IconPath = folder.Name;
                    }
                    else folder.IconPath = "";
                }
            }
        }

        private Application _app;
        public Application App
        {
            get => _app;
            set
            {
                // _app must be assigned before SecureFolders, because the SecureFolders setter
                // calls UpdateAllSelectedFilesTextboxState, which returns early while App is null.
                _app = value;
                SecureFolders = _app?.SecureFolders;
                if (SecureFolders != null && SecureFolders.Count() > 0)
                {
                    // Only the final element is flagged, and a null or empty list is skipped.
                    SecureFolders[SecureFolders.Count() - 1].IsLastItem = true;
                }
            }
        }

        private ObservableCollection<Application> _apps;
        public ObservableCollection<Application> Apps
        {
            get => _apps;
            set
            {
                _apps = value;

                // Only the first SecureFolder_Self entry is used, and if there is none the page
                // stays in its loading state.
                App = _apps
                    ?.FirstOrDefault(a => a.ItemType == SecureFolder_Self);
            }
        }

        /// <summary>
        /// The parent's size is the sum of the selected items only. For example, folders of 100,
        /// 200 and 300 bytes with the first and third selected give Size 400, Selected true, a
        /// count of 2 and AllFileSelected false.
        /// </summary>
        public override void UpdateAllSelectedFilesTextboxState()
        {
            if (SecureFolders == null || App == null) return;

            // Calculate app size (updated)
            App.Size = SecureFolders
                .Where(s => s.Selected)
                .Sum(a2 => a2.Size);

            // Update parent applications selected state
            App.Selected = SecureFolders
                .Any(s => s.Selected);

            // Update counter & size text
            SelectedItemsCount = string.Format(CultureInfo.CurrentCulture, _items, SecureFolders.Count(s => s.Selected));
            TotalSelectedFiles = Converters.SizeInBytesToHumanReadableConverter.Convert(App.Size);

            // Update description text
            App.Description = SelectedItemsCount + " / " + TotalSelectedFiles;

            // Check whether all files is selected
            AllFileSelected = !SecureFolders.Any(s => !s.Selected);
        }

        /// <summary>
        /// Counters and the description are not recomputed here; that is left to
        /// UpdateAllSelectedFilesTextboxState.
        /// </summary>
        public override void SetAllFilesAsSelected(bool isChecked)
        {
            foreach (Securefolder secureFolder in SecureFolders.OrEmptyIfNull())
            {
                secureFolder.Selected = isChecked;
            }

            if (App != null) App.Selected = isChecked;
        }


        /// <summary>
        /// A null collection counts as having nothing selected.
        /// </summary>
        protected override bool IsSomethingsSelected() => SecureFolders?.Any(s => s.Selected) == true || Apps?.Any(a => a.Selected) == true;

        public void NavigateToBack() => _navigationService.GoBack();
    }
}
