/*
 * Shared view model for backup categories whose content is a list of media folders holding
 * selectable files. Loaded folders arrive through OnBnRCategoryLoadedEvent and are sorted by
 * localized name on the UI thread. They are then snapshotted for RevertState and given the
 * selection chosen before loading finished. User actions such as select all, a folder checkbox or
 * a single file checkbox flip file Selected flags, recompute the summary texts, the all-selected
 * flag and folder counts, and publish a selection event. GetSelectedInfo turns the selected files
 * into records for the backup run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.WinUI;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Converters;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using SmartSwitchApp.Events;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Models.Backup
{
    public abstract class MultimediaViewModelBase : SelectableViewModelBase, ISelectable
    {
        #region Variable
        /// <summary>
        /// Snapshot written by SaveState through Clone and read back by RevertState.
        /// </summary>
        protected ObservableCollection<MultimediaFolder> _prevMultimediaFolders;
        protected MultimediaFolder _selectedMultimediaFolder;
        private ObservableCollection<MultimediaFolder> _multimediaFolders = new ObservableCollection<MultimediaFolder>();

        private int _selectedOriginalItemsCount;
        private string _totalOriginalSelectedFiles;
        private string _originalFileDescription;
        private bool _originalSelected;
        #endregion Variable

        #region Properties
        public StorageTypes StorageType { get; set; }
        /// <summary>
        /// Paired with _prevMultimediaFolders: the all-selected flag captured at SaveState time.
        /// </summary>
        private bool _prevAllFileSelected { get; set; }

        public ObservableCollection<MultimediaFolder> MultimediaFolders
        {
            get => _multimediaFolders;
            set => SetProperty(ref _multimediaFolders, value, nameof(MultimediaFolders));
        }

        public virtual MultimediaFolder SelectedMultimediaFolder
        {
            get => _selectedMultimediaFolder;
            set => SetProperty(ref _selectedMultimediaFolder, value, nameof(SelectedMultimediaFolder));
        }

        public int SelectedOriginalItemsCount
        {
            get => _selectedOriginalItemsCount;
            set => SetProperty(ref _selectedOriginalItemsCount, value, nameof(SelectedOriginalItemsCount));
        }

        public string TotalOriginalSelectedFiles
        {
            get => _totalOriginalSelectedFiles;
            set => SetProperty(ref _totalOriginalSelectedFiles, value, nameof(TotalOriginalSelectedFiles));
        }

        public string OriginalFileDescription
        {
            get => _originalFileDescription;
            set => SetProperty(ref _originalFileDescription, value, nameof(OriginalFileDescription));
        }

        public bool OriginalSelected
        {
            get => _originalSelected;
            set => SetProperty(ref _originalSelected, value, nameof(OriginalSelected));
        }
        #endregion Properties

        #region Api
        public MultimediaViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) :
            base(bnrService, uiThreadService, eventAggregator, category)
        {
            // Originals are opted in by default; GetSelectedInfo reports them only when at least
            // one selected file also has an origin hash.
            OriginalSelected = true;
        }

        protected override void OnBnRCategoryLoadedEvent(object obj)
        {
            // Runs on the UI thread because it replaces bound collections and properties.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Any payload other than a folder collection skips the folder work but still
                // clears the loading flag and runs the completion hook.
                if (obj is ObservableCollection<MultimediaFolder> data)
                {
                    // Sorts case-insensitively by localized folder name, falling back to the raw
                    // name when the lookup gives null or empty; e.g. names localizing to "music"
                    // and "Alarms" end up ordered Alarms, music.
                    MultimediaFolders = new ObservableCollection<MultimediaFolder>(data.OrderBy(f =>
                    {
                        var n = ResourceExtensions.GetLocalized(f.Name);
                        if (string.IsNullOrEmpty(n))
                            n = f.Name;

                        return n;
                    }, StringComparer.OrdinalIgnoreCase));

                    // Snapshot of the freshly sorted folders and the current all-selected flag,
                    // taken before the pending selection below is applied.
                    SaveState();

                    // Keeps an existing folder selection across reloads; otherwise picks the first
                    // sorted folder, or null when there are none.
                    if (_selectedMultimediaFolder == null)
                    {
                        this.SelectedMultimediaFolder = MultimediaFolders?.FirstOrDefault();
                    }

                    // Applies the choice stored by UpdateState while loading was still in
                    // progress.
                    AllFileSelected = AllFileSelectedBeforeLoaded;

                    // Refresh Quantity File Selection
                    foreach (MultimediaFolder folderInfo in MultimediaFolders.OrEmptyIfNull())
                    {
                        folderInfo.RefreshQuantityFilesSelected();
                    }

                    SetAllFilesAsSelected(AllFileSelected);
                    UpdateAllSelectedFilesTextboxState();
                }

                // Cleared only after the folders are in place, so from here on GetSelectedInfo and
                // UpdateState treat the data as ready.
                IsLoadingData = false;
                CategoryLoadingCompleted();
            });
        }

        protected override bool IsSomethingsSelected()
        {
            // One selected file in any folder is enough; an empty folder list gives false.
            return MultimediaFolders.Any(s => s.Files.Any(f => f.Selected));
        }

        public void SaveState()
        {
            _prevMultimediaFolders = MultimediaFolders?.Clone();
            _prevAllFileSelected = AllFileSelected;
        }

        /// <summary>
        /// Restores the snapshot on the UI thread and always selects the first folder, unlike
        /// loading, which keeps an existing selection; both all-selected flags get the saved value.
        /// Without a snapshot the folders become null, which the null-conditional sums in the
        /// summary code turn into zeros.
        /// </summary>
        public void RevertState()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                MultimediaFolders = _prevMultimediaFolders?.Clone();
                this.SelectedMultimediaFolder = MultimediaFolders?.FirstOrDefault();
                AllFileSelected = _prevAllFileSelected;
                AllFileSelectedBeforeLoaded = _prevAllFileSelected;
                UpdateAllSelectedFilesTextboxState();
            });
        }

        /// <summary>
        /// Returns null while loading. Otherwise it returns a tuple: the distinct item types among
        /// selected files, one SFile per selected file tagged with this category, and whether
        /// originals go along (option on and at least one selected file with an origin hash). E.g.
        /// two selected files of one type give a one-element set and two records.
        /// </summary>
        public object GetSelectedInfo()
        {
            if (IsLoadingData)
                return null;

            HashSet<ItemType> types = new HashSet<ItemType>();
            var sFiles = new List<SFile>();

            foreach (MultimediaFolder folderInfo in MultimediaFolders.OrEmptyIfNull())
            {
                foreach (var media in folderInfo.Files)
                {
                    if (media.Selected)
                    {
                        types.Add(media.ItemType);
                        sFiles.Add(new SFile()
                        {
                            _itemType = media.ItemType,
                            _fileInfo = media.FileInfo,
                            _category = this._category,
                        });
                    }
                }
            }
            return (types, sFiles, OriginalSelected && SelectedOriginalItemsCount > 0);
        }

        /// <summary>
        /// Recomputes four values from the current selection: count text, total FileSize, the count
        /// of selected files with a non-empty OriginHash, and their OriginSize total. The last two
        /// feed the localized original-file notice. A null folder list gives 0 for each.
        /// </summary>
        public override void UpdateAllSelectedFilesTextboxState()
        {
            SelectedItemsCount = string.Format(
                CultureInfo.CurrentCulture,
                _items,
                MultimediaFolders?.Sum(s => s.Files.Count(wh => wh.Selected)) ?? 0);

            TotalSelectedFiles =
                SizeInBytesToHumanReadableConverter.Convert(MultimediaFolders?.Sum(s =>
                    s.Files.Where(wh => wh.Selected).Sum(s2 => s2.FileSize)) ?? 0);

            SelectedOriginalItemsCount =
                MultimediaFolders?.Sum(s => s.Files.Count(wh => wh.Selected && wh.FileInfo.OriginHash != "")) ?? 0;

            TotalOriginalSelectedFiles = SizeInBytesToHumanReadableConverter.Convert(MultimediaFolders?.Sum(s =>
                    s.Files.Where(wh => wh.Selected && wh.FileInfo.OriginHash != "").Sum(s2 => s2.FileInfo.OriginSize))
                ?? 0);

            OriginalFileDescription = string.Format(ResourceExtensions.GetLocalized("MSG_SelectOriginalFileNotice"),
                SelectedOriginalItemsCount.ToString(), TotalOriginalSelectedFiles);
        }

        public void SetAllFilesInTheFolderAsSelected(MultimediaFolder multimediaFolder, bool isChecked)
        {
            foreach (MultimediaFile file in multimediaFolder.Files)
            {
                file.Selected = isChecked;
            }
        }

        /// <summary>
        /// True only when no file in any folder is unselected, so with no files at all it is also
        /// true.
        /// </summary>
        public void RefreshAllFilesSelectedCheckBoxStatus()
        {
            AllFileSelected = !this.MultimediaFolders.Any(wh => wh.Files.Any(wh2 => !wh2.Selected));
        }

        /// <summary>
        /// Sets each folder flag and every file flag, then refreshes that folder's count; summary
        /// texts and AllFileSelected are left for the caller to update.
        /// </summary>
        public override void SetAllFilesAsSelected(bool isChecked)
        {
            foreach (MultimediaFolder folderInfo in MultimediaFolders)
            {
                folderInfo.Selected = isChecked;
                SetAllFilesInTheFolderAsSelected(folderInfo, isChecked);
                folderInfo.RefreshQuantityFilesSelected();
            }
        }

        public void RefreshAllQuantityFilesSelected()
        {
            foreach (MultimediaFolder folderInfo in MultimediaFolders.OrEmptyIfNull())
            {
                folderInfo.RefreshQuantityFilesSelected();
            }
        }

        /// <summary>
        /// Order matters: flags change first, then summaries are computed from them, and only then
        /// does the event report the new state.
        /// </summary>
        public void OnSelecteAll(bool isChecked)
        {
            SetAllFilesAsSelected(isChecked);
            AllFileSelected = isChecked;
            UpdateAllSelectedFilesTextboxState();
            NotifyItemSelection();
        }

        /// <summary>
        /// Handles a single file toggle: refreshes counts only for SelectedMultimediaFolder,
        /// derives the all-selected flag from the files, and publishes the selection state.
        /// </summary>
        public void OnMultimediaItemChecked()
        {
            UpdateAllSelectedFilesTextboxState();
            SelectedMultimediaFolder?.RefreshQuantityFilesSelected();
            RefreshAllFilesSelectedCheckBoxStatus();
            NotifyItemSelection();
        }

        /// <summary>
        /// Pushes the folder checkbox value to each of its files, then recomputes summaries, the
        /// all-selected flag and this folder's count before publishing.
        /// </summary>
        public void OnFolderItemChecked(MultimediaFolder folder, bool isChecked)
        {
            SetAllFilesInTheFolderAsSelected(folder, isChecked);
            UpdateAllSelectedFilesTextboxState();
            RefreshAllFilesSelectedCheckBoxStatus();
            folder.RefreshQuantityFilesSelected();
            NotifyItemSelection();
        }
        #endregion Api
    }
}
