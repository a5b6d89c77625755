/*
 * Builds the list of backed-up items shown for one backup category. SetBackupFileData takes the
 * category detail and drops a redundant wallpaper item. It then calls FillBackupData, which turns
 * each item type in the detail's set into a localized row, choosing newer wording by the connected
 * phone's OS version, and appends apps read from the backup's JSON file. Last, it formats the two
 * header texts from the device name and the backup time. BackupLocation must be set beforehand
 * whenever the set can hold Application, since GetAdaptiveApps builds its file path from it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.IServices;
using System.IO;
using System.Linq;
using System;
using System.Globalization;

namespace SmartSwitchApp.ViewModels.Preferences
{
    public partial class BackupItemsDetailPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IProfileService _profileService;

        /// <summary>
        /// Rows bound by the view; FillBackupData clears and refills this same collection rather
        /// than replacing it.
        /// </summary>
        private ObservableCollection<ItemBackedUp> _itemList;
        public ObservableCollection<ItemBackedUp> ItemList
        {
            get
            {
                return _itemList;
            }
            set
            {
                SetProperty(ref _itemList, value);
            }
        }

        private BackupCategoryDetail _categoryDetail;
        public BackupCategoryDetail CategoryDetail
        {
            get
            {
                return _categoryDetail;
            }
            set
            {
                SetProperty(ref _categoryDetail, value);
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

        private BnRCategory _category;
        public BnRCategory Category
        {
            get { return _category; }
            set { SetProperty(ref _category, value); }
        }

        /// <summary>
        /// Folder holding the backup, read only by GetAdaptiveApps to find the JSON file. It is a
        /// plain auto-property, so setting it raises no change notification.
        /// </summary>
        public string BackupLocation { get; set; }

        public BackupItemsDetailPageViewModel(INavigationService navigationService, IDeviceManager deviceManager, IProfileService profileService)
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _profileService = profileService;
            // Empty starting values give bindings and FillBackupData's loop non-null objects
            // before SetBackupFileData runs.
            ItemList = new ObservableCollection<ItemBackedUp>();
            CategoryDetail = new BackupCategoryDetail();

            InitializeBase();
        }

#pragma warning disable C1000 // Cyclomatic Complexity is too high.
        /// <summary>
        /// Rebuilds ItemList from CategoryDetail.SetItemType, one row per item type except
        /// Application, which is replaced by the selected apps from the backup file.
        /// </summary>
        public void FillBackupData()
#pragma warning restore C1000 // Cyclomatic Complexity is too high.
        {
            bool isAndroidDevice = false;
            int osversion = 0;
            // OS version is only read for a ready phone (AllReady). Otherwise osversion stays 0 and
            // the newer description table is never used.
            if (_deviceManager.GetDeviceStatus() == Core.Models.DeviceEvent.AllReady)
            {
                isAndroidDevice = true;
                osversion = GetOsVer();
            }
            
            ObservableCollection<ItemBackedUp> applist = new ObservableCollection<ItemBackedUp>();

            ItemList.Clear();
            foreach (var item in CategoryDetail.SetItemType)
            {
                if (item == ItemType.Application)
                {
                    // Application gets no row of its own; its rows are the selected apps returned
                    // here.
                    applist = GetAdaptiveApps();
                }
                else
                {
                    string strDescription = null;
                    // TryGetValue leaves strDescription null on a miss, and && stops there, so an
                    // item with no base entry never gets the newer text either. The newer table is
                    // only consulted for a ready phone.
                    if (ConstValues.BackupItemTypeTranslationsDictionary.TryGetValue(item, out strDescription) && isAndroidDevice && ConstValues.BackupItemTypeTranslationsNewDictionary.TryGetValue(item, out var newDescription))
                    {
                        // Example: OS 35 takes the newer text for every item, and OS 34 takes it
                        // for every item except Home_screen_settings_Folder_Win. OS 33, or a phone
                        // that is not ready (0), keeps the base text.
                        if ((osversion >= 35) || (osversion >= 34 && item != ItemType.Home_screen_settings_Folder_Win))
                        {
                            strDescription = newDescription;
                        }
                        else if (item == ItemType.Home_screen_settings_KidsHome)
                        {
                            // Reached only below OS 34, since 34 and above take the first branch
                            // for this item. Example: OS 30 gives MNU_SamsungKids, 28 gives
                            // MNU_KidsHome, and 27 keeps the base text.
                            if (osversion >= 29)
                                strDescription = "MNU_SamsungKids";
                            else if (osversion >= 28)
                                strDescription = "MNU_KidsHome";
                        }
                    }
                    ItemList.Add(new ItemBackedUp() { ItemType = item, ItemName = ResourceExtensions.GetLocalized(strDescription) });
                }
            }
            // Apps are collected separately during the loop and appended afterwards, so wherever
            // Application sits in the set, the apps end up at the bottom.
            foreach (var app in  applist)
            {
                ItemList.Add(app);
            }
            // Only the final row is flagged, after apps are appended, so the flag lands on the
            // last app when there are any.
            if(ItemList.Count > 0)
                ItemList[ItemList.Count - 1].IsLastItem = true;
        }

        /// <summary>
        /// Reads SmartSwitchBackup_back.json from BackupLocation and returns one Application row
        /// per selected adaptive app. A missing file or a missing CategoryInfoExtra key gives an
        /// empty list, while malformed JSON makes JObject.Parse throw.
        /// </summary>
        private ObservableCollection<ItemBackedUp> GetAdaptiveApps()
        {
            ObservableCollection<ItemBackedUp> list = new ObservableCollection<ItemBackedUp>();
            string backUpJsonFile = Path.Combine(BackupLocation, "SmartSwitchBackup_back.json");
            if (File.Exists(backUpJsonFile) == false)
                return list;

            JObject jObj = JObject.Parse(File.ReadAllText(backUpJsonFile));
            if (jObj == null || !jObj.ContainsKey("CategoryInfoExtra"))
                return list;

            // Only the first entry whose Type is ADAPTIVE_APPS is used. Both the
            // missing-subcategory case and the end of its inner loop break out, so later
            // ADAPTIVE_APPS entries are ignored.
            foreach (JObject infoExtra in jObj["CategoryInfoExtra"] as JArray)
            {
                if (!infoExtra.ContainsKey("Type"))
                    continue;
                if (!(infoExtra["Type"].ToString() == "ADAPTIVE_APPS"))
                    continue;
                // extract applist here
                if (!infoExtra.ContainsKey("AdaptiveSubCategories"))
                    break;

                foreach (JObject subCategory in infoExtra["AdaptiveSubCategories"] as JArray)
                {
                    // Subcategories lacking AppName or IsSelected are skipped, as are those whose
                    // IsSelected is false.
                    if (!subCategory.ContainsKey("AppName"))
                        continue;
                    if (!subCategory.ContainsKey("IsSelected"))
                        continue;
                    if (subCategory["IsSelected"].Value<bool>() == false)
                        continue;
                    list.Add(new ItemBackedUp() { ItemType = ItemType.Application, ItemName = subCategory["AppName"].ToString() });
                }
                break;
            }
            return list;
        }
        public void SetBackupFileData(BackupCategoryDetail backupCategoryDetail)
        {
            // CategoryDetail must be assigned before FillBackupData runs, because FillBackupData
            // reads its SetItemType.
            Category = backupCategoryDetail.Category;
            CategoryDetail = backupCategoryDetail;

            // When both wallpaper items are present in the home screen category, UsefulWallpaperApp
            // is dropped so only WallpaperSuggestion is listed. This removes it from the caller's
            // set itself.
            if (Category == BnRCategory.HomeScreen_Category && CategoryDetail.SetItemType.Contains(ItemType.UsefulWallpaperApp) && CategoryDetail.SetItemType.Contains(ItemType.WallpaperSuggestion))
                CategoryDetail.SetItemType.Remove(ItemType.UsefulWallpaperApp);
            
            FillBackupData();
            // Runs after FillBackupData and passes the detail's DeviceName as the single format
            // argument of the localized string.
            EncryptedBackupItemsDescription1Text = string.Format(ResourceExtensions.GetLocalized("MSG_PreferencesDescriptions2"), CategoryDetail.DeviceName);
            //If use "D" in the following code, show time PST time EDT/EST, no "hrs" word in Chinese and Korean
            if (CultureInfo.CurrentCulture.Name == "ko-KR")
                EncryptedBackupItemsDescription2Text = ResourceExtensions.GetLocalized("MNU_CurrentBakcupFileDate") + ": " + CategoryDetail.DateTime.ToString("yyyy'-'MM'-'dd' 'tt' 'HH':'mm':'ss");
            else
                EncryptedBackupItemsDescription2Text = ResourceExtensions.GetLocalized("MNU_CurrentBakcupFileDate") + ": " + CategoryDetail.DateTime.ToString("F", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The RelayCommand attribute generates a NavigateGoBackCommand property that the view can
        /// bind to.
        /// </summary>
        [RelayCommand]
        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        /// <summary>
        /// Returns the OsVer value from the profile's device info, or 0 when there is no device
        /// info or no such key. int.Parse throws if the value is not a plain integer.
        /// </summary>
        private int GetOsVer()
        {
            JObject devInfo = _profileService.DevInfo;
            if (devInfo != null && devInfo.ContainsKey("OsVer"))
                return int.Parse(devInfo["OsVer"].ToString());
            return 0;
        }
    }
}
