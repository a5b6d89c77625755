/*
 * Builds the category summary for one backup file. SetBackupFileData stores the BackupInfo and
 * calls FillBackupData. That method maps each item name string to an item type and converts it to
 * its UI item and category through the BnR service. It groups representative UI types per category
 * and produces one row per category. The header texts and the IsEncrypted flag are then set from
 * the same BackupInfo, and rows of encrypted backups get no detail page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SmartSwitchApp.Core.Utils;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Preferences;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.IServices;
using System.Globalization;
using SmartSwitchApp.DataTypes.Collections;

namespace SmartSwitchApp.ViewModels.Preferences
{
    public partial class EncryptedBackupItemsPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IBnRService _bnRService;

        private ObservableCollection<CategoryBackedUp> _categoryBackedUps;
        public ObservableCollection<CategoryBackedUp> CategoryItems
        {
            get
            {
                return _categoryBackedUps;
            }
            set
            {
                SetProperty(ref _categoryBackedUps, value);
            }
        }

        private BackupInfo _backupFile;
        public BackupInfo BackupFile
        {
            get
            {
                return _backupFile;
            }
            set
            {
                SetProperty(ref _backupFile, value);
            }
        }

        private string _encryptedBackupItemsDescription1Text;
        public string EncryptedBackupItemsDescription1Text
        {
            get
            {
                return _encryptedBackupItemsDescription1Text;
            }
            set
            {
                SetProperty(ref _encryptedBackupItemsDescription1Text, value);
            }
        }

        private string _encryptedBackupItemsDescription2Text;
        public string EncryptedBackupItemsDescription2Text
        {
            get
            {
                return _encryptedBackupItemsDescription2Text;
            }
            set
            {
                SetProperty(ref _encryptedBackupItemsDescription2Text, value);
            }
        }

        private bool _isEncrypted;
        public bool IsEncrypted
        {
            get
            {
                return _isEncrypted;
            }
            set
            {
                SetProperty(ref _isEncrypted, value);
            }
        }

        /// <summary>
        /// For each category, holds the set of representative UI item types found in the backup.
        /// FillBackupData fills it alongside CategoryItems and clears both on each refill.
        /// </summary>
        private Dictionary<BnRCategory, SortedSet<ItemType>> _uIItemBackedUps;
        public Dictionary<BnRCategory, SortedSet<ItemType>> UIItemBackedUps
        {
            get
            {
                return _uIItemBackedUps;
            }
            set
            {
                SetProperty(ref _uIItemBackedUps, value);
            }
        }

        public EncryptedBackupItemsPageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IBnRService bnRService)
        {
            InitializeBase();
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _bnRService = bnRService;
            CategoryItems = new ObservableCollection<CategoryBackedUp>();
            UIItemBackedUps = new Dictionary<BnRCategory, SortedSet<ItemType>>();
            BackupFile = new BackupInfo();
        }

#pragma warning disable C1000 // Cyclomatic Complexity is too high.
        /// <summary>
        /// Rebuilds CategoryItems and UIItemBackedUps from BackupFile.ItemList, starting from empty
        /// collections on every call.
        /// </summary>
        public void FillBackupData()
#pragma warning restore C1000 // Cyclomatic Complexity is too high.
        {
            CategoryItems.Clear();
            UIItemBackedUps.Clear();
            // Because catUsed is a SortedSet, rows come out in BnRCategory order rather than in
            // file order, and each category appears once.
            SortedSet<BnRCategory> catUsed = new SortedSet<BnRCategory>();
            foreach (var item in BackupFile.ItemList)
            {
                string bnrItem = null;
                ItemType bnritemType = StringToItemType(item);
                // The category is looked up from the BnR item type, while the per-category set
                // stores the representative of the converted UI type.
                ItemType uiitemType = _bnRService.ConvertBnRItemToUIItem(bnritemType, 1 /* We are currently only backing up from main user */, ref bnrItem);
                var cat = _bnRService.GetBnRItemCategory(bnritemType);
                // Items that convert to END_ITEM or have no known category (END_CATEGORY) are
                // dropped.
                if (uiitemType != ItemType.END_ITEM && cat != BnRCategory.END_CATEGORY)
                {
                    catUsed.Add(cat);

                    if (!UIItemBackedUps.ContainsKey(cat))
                    {
                        // Each category's set is ordered by that category's own SortCriteria
                        // comparer, so SortCriteria needs an entry for every category that can
                        // appear here, or the lookup throws.
                        UIItemBackedUps.Add(cat, new SortedSet<ItemType>(SortCriteria[cat]));
                    }

                    // Several UI items can share one representative type. The SortedSet keeps a
                    // single copy, so two such items add one entry.
                    var index = _bnRService.GetRepresentativeType(uiitemType);
                    UIItemBackedUps[cat].Add(index);
                }
            }

            foreach (var category in catUsed)
            {
                switch (category)
                {
                    // END_CATEGORY and None never get a row.
                    case BnRCategory.END_CATEGORY:
                        break;
                    case BnRCategory.None:
                        break;
                    default:
                        // HasDetailPage is false for Encrypt backups, so their category rows lead
                        // to no detail page.
                        CategoryItems.Add(
                            new CategoryBackedUp
                            {
                                Category = category,
                                HasDetailPage = (BackupFile.Type != BackupType.Encrypt),
                                IsLastItem = false,
                                Selected = false
                            });
                        break;
                }
            }
            // Every row is created with IsLastItem false, and only the final one is switched to
            // true here.
            if (CategoryItems.Count > 0)
                CategoryItems[CategoryItems.Count - 1].IsLastItem = true;
        }

        public void SetBackupFileData(BackupInfo backupFile)
        {
            // BackupFile must be assigned first because FillBackupData and the header texts both
            // read it.
            BackupFile = backupFile;
            FillBackupData();

            EncryptedBackupItemsDescription1Text = string.Format(ResourceExtensions.GetLocalized("MSG_PreferencesDescriptions2"), BackupFile.DeviceName);
            //If use "D" in the following code, show time PST time EDT/EST, no "hrs" word in Chinese and Korean
            if (CultureInfo.CurrentCulture.Name == "ko-KR")
                EncryptedBackupItemsDescription2Text = ResourceExtensions.GetLocalized("MNU_CurrentBakcupFileDate") + ": " + BackupFile.DateTime.ToString("yyyy'-'MM'-'dd' 'tt' 'HH':'mm':'ss");
            else
                EncryptedBackupItemsDescription2Text = ResourceExtensions.GetLocalized("MNU_CurrentBakcupFileDate") + ": " + BackupFile.DateTime.ToString("F", CultureInfo.CurrentCulture);
            // Set last, from the same backup type that decided HasDetailPage for each row.
            IsEncrypted = (BackupFile.Type == BackupType.Encrypt);
        }

        [RelayCommand]
        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        [RelayCommand]
        public void OpenFolderLocation()
        {
            // Open the folder where the backup file is located
            FolderHelper.OpenFolder(BackupFile.BackupLocation);
        }

        /// <summary>
        /// Navigates to the given page type with an optional parameter, passing null as the third
        /// argument.
        /// </summary>
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }

        #region Helper
#pragma warning disable C1000 // Cyclomatic Complexity is too high.
        /// <summary>
        /// Linear search over the map comparing StrItemType. The first match wins, and an unmatched
        /// string gives END_ITEM.
        /// </summary>
        public ItemType StringToItemType(string strType)
        {

            // In the worst case each call walks the whole dictionary, and FillBackupData calls it
            // once per item name in the backup.
            foreach (var kvp in Dictionaries.ItemTypesToBnRItemTypesDictionary)
                if (kvp.Value.StrItemType == strType)
                    return kvp.Key;

            return ItemType.END_ITEM;
        }
#pragma warning restore C1000 // Cyclomatic Complexity is too high.

        #endregion
    }
}
