/*
 * Backs the page that lists the items of one category after a restore, and lets the user export
 * contacts to a CSV file. FillContent runs first: it reads the succeeded or failed results for the
 * chosen category and turns each result into a display row. Application results are expanded into
 * one row per app, and those rows are appended after the ordinary rows. SaveToCSVFile starts the
 * export on a worker thread and sets FileCSVPath and IsSavingCSV, which OnSaveCSVFileEvent checks
 * when the service reports completion. The same CancellationTokenSource links the file picker to
 * the device-disconnect handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.UI.Dispatching;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;

using SmartSwitchApp.Converters;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using SmartSwitchApp.Views.Restore.Result;

using Windows.Storage;

namespace SmartSwitchApp.ViewModels.Restore.Result
{
    public class CategoryResultDetailPageViewModel : ScopedViewModel
    {
        readonly INavigationService _navigationService;
        readonly IRestoreResultInformations _restoreResultInformations;
        readonly IBnRService _bnRService;
        readonly IUIThreadService _uiThreadService;
        readonly IEventAggregator _eventAggregator;
        readonly IItemService _itemService;
        readonly IDeviceManager _deviceManager;

        string _description;
        bool _showSaveCSVButton;
        ObservableCollection<ItemBackedUp> _restoreItemList;
        string _CSVDescription;
        CategoryType _categoryType;
        bool _isSavingCSV;

        public CategoryResultDetailPageViewModel(
            IBnRService bnrService,
            IRestoreResultInformations restoreResultInformations,
            INavigationService navigationService,
            IUIThreadService uiThreadService,
            IEventAggregator eventAggregator,
            IItemService itemService,
            IDeviceManager deviceManager)
        {
            _restoreResultInformations = restoreResultInformations;
            _navigationService = navigationService;
            _bnRService = bnrService;
            _uiThreadService = uiThreadService;
            _eventAggregator = eventAggregator;
            _itemService = itemService;
            _deviceManager = deviceManager;

            InitializeBase();
        }

        protected override void Initialize()
        {
            // Resets every bound value, so a reused instance shows no rows or export state from an
            // earlier visit until FillContent runs again.
            CategoryType = new CategoryType();
            RestoreItemList = new ObservableCollection<ItemBackedUp>();
            ShowSaveCSVButton = false;
            FileCSVPath = string.Empty;
            IsSavingCSV = false;
            // The two localized messages are joined with a single space into one explanatory line
            // for the export feature.
            CSVDescription = "MSG_BackupComplete_EditContact2".GetLocalized() + " " + "MSG_BackupComplete_EditContact3".GetLocalized();
            // Export completion is reported asynchronously through this event, not as the return
            // of SaveCSVFile.
            _bnRService.OnSaveCSVFileEvent += OnSaveCSVFileEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
        }

        protected override void Uninitialize()
        {
            // A dialog still open from a failed export is hidden on the UI thread before the page
            // state is torn down.
            if (_dialog != null)
            {
                _uiThreadService.UpdateUIThread(() => _dialog.Hide());
            }

            // Unsubscribing stops the service and the device manager from calling back into this
            // instance after teardown.
            _bnRService.OnSaveCSVFileEvent -= OnSaveCSVFileEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;

            base.Uninitialize();
        }

        /// <summary>
        /// Runs on the UI thread because it changes bound state and may show a dialog. A completion
        /// that arrives while IsSavingCSV is false is ignored, so only an export started here gets
        /// a response.
        /// </summary>
        private void OnSaveCSVFileEvent(bool result)
        {
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                if (!IsSavingCSV)
                {
                    return;
                }

                IsSavingCSV = false;
                if (result && !string.IsNullOrEmpty(FileCSVPath))
                {
                    // On success the folder that holds the chosen CSV file is opened, not the file
                    // itself.
                    FolderHelper.OpenFolder(Path.GetDirectoryName(FileCSVPath));
                }
                else
                {
                    CreateDialog(_xamlRoot);
                    _dialog.Title = "MNU_Notice".GetLocalized();
                    _dialog.Content = "MSG_InuseFile1".GetLocalized() + "\n" + "MSG_InuseFile2".GetLocalized();
                    _dialog.Action1ButtonText = "MNU_SSPC_Close".GetLocalized();

                    await _dialog.ShowAsync();

                    // The dialog is released only after ShowAsync returns, so the notice stays
                    // until the user closes it.
                    ReleaseDialog();
                }
            });
        }

        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Cancelling the shared token stops a pending file picker when the device goes
                // away. The null check covers the case where no export is in progress.
                cancellationToken?.Cancel();
            });
        }

        /// <summary>
        /// Builds the row list for one category. info.State selects whether succeeded or failed
        /// results are read.
        /// </summary>
        public void FillContent(RestoreDetailPageInfo info)
        {
            CategoryType = new CategoryType
            {
                Category = info.Category,
                IsApple = _restoreResultInformations.IsApple
            };

            ShowSaveCSVButton = false;

            List<CategoryApplicationItemInfo> samsungApps = [];
            List<BackupItemResult> restoreItems = [];
            // The collection is replaced rather than cleared, so the view rebinds to a new list
            // through the property setter.
            RestoreItemList = [];
            var apks_list = new ObservableCollection<ItemBackedUp>();
            if (info.State)
            {
                Description = "MSG_RestoreResultCompleted".GetLocalized();
                // If the category has no entry, TryGetValue sets restoreItems to null, and
                // FillRestoreItems treats that as an empty list.
                _restoreResultInformations.SucceededItemsRestore.TryGetValue(CategoryType.Category, out restoreItems);
                if (CategoryType.Category == BnRCategory.Apps_Category)
                {
                    // This keeps only app infos that are neither WearablePlugin nor Application,
                    // which are the per-type entries FillSamsungApps looks up by ItemType.
                    samsungApps = _restoreResultInformations.ApplicationInfos
                    .Where(wh => wh.ItemType != ItemType.WearablePlugin && !(wh.ItemType is ItemType.Application))
                    .ToList();
                }
            }
            else
            {
                Description = "MSG_RestoreCompletedDescription".GetLocalized();

                _restoreResultInformations.FailedItemsRestore.TryGetValue(CategoryType.Category, out restoreItems);
            }


            FillRestoreItems(info, samsungApps, restoreItems, apks_list);



            // The per-app rows go after the ordinary rows, so they always appear at the end of the
            // list.
            foreach (var item in apks_list)
            {
                RestoreItemList.Add(item);
            }

            if (RestoreItemList.Count > 0)
            {
                // Only the final row gets IsLastItem, whether it is an ordinary row or a per-app
                // row.
                RestoreItemList[RestoreItemList.Count - 1].IsLastItem = true;
            }
        }

        /// <summary>
        /// Fills the restore items.
        /// </summary>
        /// <param name="samsungApps">The samsung apps.</param>
        /// <param name="restoreItems">The restore items.</param>
        /// <param name="apks_list">The apks list.</param>
        private void FillRestoreItems(RestoreDetailPageInfo info, List<CategoryApplicationItemInfo> samsungApps, List<BackupItemResult> restoreItems, ObservableCollection<ItemBackedUp> apks_list)
        {
            // Each result becomes one row, except Application or WearablePlugin results that are
            // expanded into per-app rows and skipped.
            foreach (var item in restoreItems.OrEmptyIfNull())
            {
                var itemBackedUp = new ItemBackedUp()
                {
                    ItemType = (ItemType)item.itemType
                };

                if (itemBackedUp.ItemType == ItemType.Contact && !CategoryType.IsApple)
                {
                    // The last Contact result decides whether the export button shows: it shows
                    // when Contact.spbm exists under the backup folder.
                    ShowSaveCSVButton = File.Exists(Path.Combine(_itemService.GetSelectionData4Restore().BackupFolderPath, "CONTACT\\Contact.spbm"));
                }

                // The item type is mapped to a localization key, and that key gives the row's
                // default name.
                ConstValues.BackupItemTypeTranslationsDictionary.GetTextFromDictionary(itemBackedUp.ItemType, out string descKey);
                itemBackedUp.ItemName = descKey.GetLocalized();
                // Counts and sizes are only known for succeeded items. The wearable category
                // skips them.
                if (info.State && CategoryType.Category != BnRCategory.GalaxyWearable_Category)
                {
                    if (!_restoreResultInformations.IsOneFile)
                    {
                        // For example, nItemCount 12 with fileSize 512 gives only the count text,
                        // while fileSize 2048 appends " / " and the readable size.
                        string countAndTotalSizeOfItem = string.Format("MNU_Count_Items".GetLocalized(), item.nItemCount.ToString());
                        if (item.fileSize >= 1024)
                        {
                            countAndTotalSizeOfItem += " / " + SizeInBytesToHumanReadableConverter.Convert(item.fileSize);
                        }
                        itemBackedUp.CountAndTotalSizeOfItem = countAndTotalSizeOfItem;
                    }

                    if (CategoryType.Category == BnRCategory.Apps_Category)
                    {
                        if (itemBackedUp.ItemType is ItemType.WearablePlugin or ItemType.Application)
                        {
                            Fill3rdPatyApps(apks_list, itemBackedUp);
                            // The grouped WearablePlugin or Application result is replaced by its
                            // per-app rows and is not added itself.
                            continue;
                        }
                        else
                        {
                            // The app info can replace the name, icon and count text set above.
                            FillSamsungApps(samsungApps, item, itemBackedUp);
                        }
                    }
                }
                else
                {
                    //fail item
                    if (itemBackedUp.ItemType == ItemType.Application)
                    {
                        //for fail items we don't have any metadata like size and icon
                        var apks = _restoreResultInformations.ApplicationInfos
                                .Where(wh => wh.ItemType == itemBackedUp.ItemType && (wh.Count == 0))
                                .ToList()
                                .OrEmptyIfNull();
                        foreach (var apk_app in apks)
                        {
                            apks_list.Add(new ItemBackedUp() { ItemType = apk_app.ItemType, ItemName = apk_app.ItemName });
                        }

                        continue; //we don't need to add this item to itemlist because we have apks on apks list
                    }
                }

                RestoreItemList.Add(itemBackedUp);
            }
        }

        /// <summary>
        /// Uses the first app info whose ItemType matches the row. The app name is a localization
        /// key, and the icon falls back to ImageHelper when the stored path is not an existing
        /// file.
        /// </summary>
        private void FillSamsungApps(List<CategoryApplicationItemInfo> samsungApps, BackupItemResult item, ItemBackedUp itemBackedUp)
        {
            var app = samsungApps
            .Where(wh => wh.ItemType == itemBackedUp.ItemType)
            .FirstOrDefault();

            itemBackedUp.IconPath = File.Exists(app.IconPath) ? app.IconPath : ImageHelper.GetSamsungIconPath(app.IconPath);
            itemBackedUp.ItemName = app.ItemName.GetLocalized();
            if (_restoreResultInformations.IsApple)
            {
                string countAndTotalSizeOfItem = string.Empty;
                // These restores show no count text at all: a zero count, or any of the four
                // listed types, gives an empty string.
                if (item.nItemCount == 0 || itemBackedUp.ItemType == ItemType.IWORK_APP || itemBackedUp.ItemType == ItemType.IWORK_DATA || itemBackedUp.ItemType == ItemType.IOS_APP || itemBackedUp.ItemType == ItemType.IPHONE_SETTING)
                {
                    countAndTotalSizeOfItem = "";
                }
                else
                {
                    countAndTotalSizeOfItem = string.Format("MNU_Count_Items".GetLocalized(), item.nItemCount.ToString());
                    // Only PIM_INFO adds a size, and only from 1024 bytes up. For example, 2048
                    // bytes gives the count, " / " and the readable size.
                    if (itemBackedUp.ItemType == ItemType.PIM_INFO && item.fileSize >= 1024)
                    {
                        countAndTotalSizeOfItem += " / " + SizeInBytesToHumanReadableConverter.Convert(item.fileSize);
                    }
                }

                itemBackedUp.CountAndTotalSizeOfItem = countAndTotalSizeOfItem;
            }
            else
            {
                // Rows of these three types keep the count text set in FillRestoreItems. All other
                // rows get it replaced below.
                var ignoreList = new List<ItemType>()
                {
                    ItemType.GOOGLECOUNT,
                    ItemType.WIDGET,
                    ItemType.GMAPS,
                };

                if (!ignoreList.Contains(itemBackedUp.ItemType))
                {
                    // The size replaces the count text. Under 1024 bytes, for example 500, the row
                    // shows an empty string.
                    itemBackedUp.CountAndTotalSizeOfItem = item.fileSize >= 1024 ? SizeInBytesToHumanReadableConverter.Convert(item.fileSize) : "";
                }
            }
        }

        /// <summary>
        /// Adds one row per app of the row's ItemType with Count &gt; 0, taking the size from that
        /// app's Size. The grouped row itself is not added.
        /// </summary>
        private void Fill3rdPatyApps(ObservableCollection<ItemBackedUp> apks_list, ItemBackedUp itemBackedUp)
        {
            // This relative asset path is used when an app's stored icon file does not exist.
            var defaultIconPath = "../../../Assets/Images/Backup/AppInfoDefaultIcon.png";
            foreach (var apk_app in _restoreResultInformations.ApplicationInfos.Where(wh => wh.ItemType == itemBackedUp.ItemType && wh.Count > 0)
                                                        .ToList().OrEmptyIfNull())
            {
                apks_list.Add(new ItemBackedUp()
                {
                    ItemType = apk_app.ItemType,
                    ItemName = apk_app.ItemName,
                    IconPath = File.Exists(apk_app.IconPath) ? apk_app.IconPath : defaultIconPath,
                    CountAndTotalSizeOfItem = SizeInBytesToHumanReadableConverter.Convert(apk_app.Size)
                });
            }
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        /// <summary>
        /// The work runs on a thread pool task, and the method returns at once. The result arrives
        /// later through OnSaveCSVFileEvent.
        /// </summary>
        public void SaveToCSVFile()
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    StorageFile file;
                    try
                    {
                        file = await CommonLogicsUtil.OpenCSVFileSavePicker(cancellationToken);

                        // A null file means the picker closed without a choice, so nothing is
                        // exported.
                        if (file == null)
                        {
                            return;
                        }

                        var selectionData = _itemService.GetSelectionData4Restore();
                        var path = string.Empty;
                        // A one-file restore reads from the manually chosen file. Any other
                        // restore reads Contact.spbm under the backup folder.
                        if (selectionData.ActionType == RestoreActionType.ONE_FILE)
                        {
                            path = Path.Combine(selectionData.ManualItemInfo.Path, selectionData.ManualItemInfo.Name);
                        }
                        else
                        {
                            path = Path.Combine(selectionData.BackupFolderPath, "CONTACT\\Contact.spbm");
                        }

                        if (File.Exists(path))
                        {
                            // FileCSVPath and IsSavingCSV are set so that OnSaveCSVFileEvent
                            // treats the next completion as belonging to this export.
                            _uiThreadService.UpdateUIThreadAsync(() =>
                            {
                                FileCSVPath = file.Path;
                                IsSavingCSV = true;
                            });
                            var callNContacts = CommonLogicsUtil.GetCallNContactsStrResItemList();
                            // The localized string list and its count are passed together with the
                            // source path and the destination path.
                            _bnRService.SaveCSVFile(path, file.Path, callNContacts.ToArray(), callNContacts.Count);
                        }
                        else
                        {
                            Logger.Instance.LogMessage("File backup is not exist: " + path);
                        }
                    }
                    catch (Exception)
                    {
                        // Every exception is caught. A message is logged only when the token was
                        // cancelled, as happens after a device disconnect.
                        if (cancellationToken?.IsCancellationRequested == true)
                        {
                            Logger.Instance.LogMessage("Folder Picker force close");
                        }
                    }
                    return;

                }
                finally
                {
                    // The token source is disposed whether the export succeeded, was skipped or
                    // threw.
                    cancellationToken?.Dispose();
                }
            });
        }

        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public bool ShowSaveCSVButton { get => _showSaveCSVButton; set => SetProperty(ref _showSaveCSVButton, value); }
        public ObservableCollection<ItemBackedUp> RestoreItemList { get => _restoreItemList; set => SetProperty(ref _restoreItemList, value); }
        public string CSVDescription { get => _CSVDescription; set => SetProperty(ref _CSVDescription, value); }
        public CategoryType CategoryType { get => _categoryType; set => SetProperty(ref _categoryType, value); }
        /// <summary>
        /// Holds the destination chosen in the picker, so the completion handler can open its
        /// folder.
        /// </summary>
        private string FileCSVPath { get; set; }
        private bool IsSavingCSV
        {
            get => _isSavingCSV;
            // Each assignment publishes a SavingCSVFileEvent, even when the value does not change,
            // so other components can follow the export state.
            set
            {
                _isSavingCSV = value;
                _eventAggregator.Publish(new SavingCSVFileEvent { IsSaving = _isSavingCSV });
            }
        }

        private CancellationTokenSource cancellationToken { get; set; }
    }
}
