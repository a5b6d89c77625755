/*
 * Drives the restore screen: it keeps the list of backups the user can restore from, turns the
 * chosen backup and its checked items into one RestoreSelectionData, and hands that to the
 * backup-and-restore service. Before the service call, RestoreStart runs the user through
 * confirmation dialogs for a shared-device profile, watch backups and WhatsApp. Service,
 * device-manager and aggregator events arrive on other threads and are marshalled to the UI
 * thread, where they edit the list, open or close dialogs and move between pages. The shared
 * _dialog and the IsPopupForceHide flag tie these handlers together: a device disconnect sets the
 * flag and hides the open dialog, and every awaiting caller then checks the flag before acting on
 * the dialog's result.
 */
using System.Collections.ObjectModel;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

using Newtonsoft.Json.Linq;

using Samsung.OneUI.WinUI.Controls;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Restore;
using SmartSwitchApp.Views.Restore.Dialogs;
using SmartSwitchApp.Views.Restore.Progress;

using static SmartSwitchApp.Core.Models.BnRTypes;
using static SmartSwitchApp.Core.Models.BackupDataItem;
using static SmartSwitchApp.Core.Models.RestoreSelectionData;

namespace SmartSwitchApp.ViewModels;

/// <summary>
/// Page view model for the restore shell; it has two modes, picking a backup from the list or
/// restoring one manually chosen file (IsOneFile).
/// </summary>
public class RestoreShellPageViewModel : ScopedViewModel
{
    private readonly IBnRService _bnrService;
    private readonly IDeviceManager _deviceManager;
    private readonly INavigationService _navigationService;
    private readonly IUIThreadService _uiThreadService;
    private readonly IItemService _itemService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IEtcService _etcService;
    private readonly IProfileService _profileService;

    /// <summary>
    /// Aggregator subscription handles; each one is disposed on teardown so the handlers stop
    /// firing once the page is gone.
    /// </summary>
    private Events<RestoreAvailableEvent> _subscribeOfEnableRestore;
    private Events<BackupDataLoadingEvent> _subscribeOfBackupDataLoading;

    private Events<SavingCSVFileEvent> _subcribleOfSavingCSVFile;

    /// <summary>
    /// Set to FailedByUnplug while the disconnect-failure dialog is shown, so the disconnect
    /// handler leaves that dialog open; the disconnect handler sets it back to None.
    /// </summary>
    private BnRPopupFailInfo.PopupFailType _popupType;

    /// <summary>
    /// Backing fields for the bindable properties below; writing them through SetProperty raises
    /// change notifications for the view.
    /// </summary>
    private bool _isEnableRestore;
    private bool _isLoadingData;
    private bool _isOneFile;
    private ObservableCollection<BackupDataItem> _backupDataList;
    private bool _isSavingCSVFile;

    public RestoreShellPageViewModel(
        IBnRService bnrService,
        IDeviceManager deviceManager,
        INavigationService navigationService,
        IUIThreadService uiThreadService,
        IEventAggregator eventAggregator,
        IItemService itemService,
        IEtcService etcService,
        IProfileService profileService)
    {
        _bnrService = bnrService;
        _deviceManager = deviceManager;
        _navigationService = navigationService;
        _uiThreadService = uiThreadService;
        _itemService = itemService;
        _eventAggregator = eventAggregator;
        _etcService = etcService;
        _profileService = profileService;
        InitializeBase();
    }

    public bool IsEnableRestore
    {
        get => _isEnableRestore;
        set => SetProperty(ref _isEnableRestore, value);
    }

    public bool IsLoadingData
    {
        get => _isLoadingData;
        set => SetProperty(ref _isLoadingData, value);
    }

    public bool IsOneFile
    {
        get => _isOneFile;
        set => SetProperty(ref _isOneFile, value);
    }

    /// <summary>
    /// Replacing the whole collection raises a change notification, which
    /// OnAddBackupHistoryInFolderEvent relies on when it rebuilds the sorted list.
    /// </summary>
    public ObservableCollection<BackupDataItem> BackupDataLists
    {
        get => _backupDataList;
        set => SetProperty(ref _backupDataList, value);
    }

    public bool IsSavingCSVFile
    {
        get => _isSavingCSVFile;
        set => SetProperty(ref _isSavingCSVFile, value);
    }

    /// <summary>
    /// Set by the view; LoadBackupDataList and the event handlers use it to select and scroll
    /// entries, so it must be assigned before they run.
    /// </summary>
    public ListView backupDataListView { get; set; }
    public bool IsCheckInstallIOSAppFinished { get; set; }

    /// <summary>
    /// Index into BackupDataLists of the backup that was last chosen, or -1 when nothing can be
    /// selected; LoadBackupDataList and the FUS auto-restore read it back.
    /// </summary>
    private int LastSelected { get; set; }
    public string LastRestoreFolder { get; set; }
    /// <summary>
    /// Set to true by the disconnect handler, so code awaiting a dialog knows the dialog was closed
    /// by the disconnect and not by the user.
    /// </summary>
    private bool IsPopupForceHide { get; set; }
    public bool IsRestoreCSV { get; set; }
    /// <summary>
    /// Token source for the folder picker in AddBackupData; the disconnect handler cancels it to
    /// close the picker.
    /// </summary>
    private CancellationTokenSource cancellationToken { get; set; }

    /// <summary>
    /// Resets the page state, subscribes to the three aggregator events and hooks the service
    /// events; Uninitialize undoes each of these.
    /// </summary>
    protected override void Initialize()
    {
        BackupDataLists = [];
        IsOneFile = false;
        IsRestoreCSV = false;
        IsSavingCSVFile = false;

        _subscribeOfEnableRestore = _eventAggregator.Subscribe<RestoreAvailableEvent>(OnRestoreAvailable);
        _subscribeOfBackupDataLoading = _eventAggregator.Subscribe<BackupDataLoadingEvent>(OnBackupDataLoading);

        _subcribleOfSavingCSVFile = _eventAggregator.Subscribe<SavingCSVFileEvent>(OnSavingCSVFileEvent);

        AddEventHandlers();
    }

    /// <summary>
    /// The CSV-saving subscription is disposed inside RemoveEventHandlers, not here.
    /// </summary>
    protected override void Uninitialize()
    {
        _subscribeOfEnableRestore.Dispose();
        _subscribeOfBackupDataLoading.Dispose();

        RemoveEventHandlers();
    }

    private void AddEventHandlers()
    {
        _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
        _bnrService.OnAddBackupHistoryInFolderEvent += OnAddBackupHistoryInFolderEvent;
        _etcService.OnDeleteBackupFileEvent += OnDeleteBackupFileEvent;
        _bnrService.OnBackupCompletedWithBackupHistoryEvent += OnBackupCompletedWithBackupHistoryEvent;
        _bnrService.OnCheckInstallIOSApp += OnRestoreInstallAppCheckingEvent;
        _bnrService.OnRestoreAlertPopup += OnRestoreAlert3PartyCheckingEvent;
        _bnrService.OnPopupFailedEvent += OnPopupRestoreFailedEvent;
        _deviceManager.OnDeviceConnectingEvent += OnDeviceConnectingEvent;
    }

    private void RemoveEventHandlers()
    {
        _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
        _bnrService.OnAddBackupHistoryInFolderEvent -= OnAddBackupHistoryInFolderEvent;
        _etcService.OnDeleteBackupFileEvent -= OnDeleteBackupFileEvent;
        _bnrService.OnBackupCompletedWithBackupHistoryEvent -= OnBackupCompletedWithBackupHistoryEvent;
        _bnrService.OnCheckInstallIOSApp -= OnRestoreInstallAppCheckingEvent;
        _bnrService.OnRestoreAlertPopup -= OnRestoreAlert3PartyCheckingEvent;
        _bnrService.OnPopupFailedEvent -= OnPopupRestoreFailedEvent;
        _deviceManager.OnDeviceConnectingEvent -= OnDeviceConnectingEvent;
        _subcribleOfSavingCSVFile?.Dispose();
    }

    /// <summary>
    /// Points the navigation service at the given frame; NavigateToPage then loads pages into that
    /// frame.
    /// </summary>
    public new void ChangeFrame(Frame frame)
    {
        _navigationService.ChangeFrame(frame);
    }

    public void NavigateToPage(Type page, object parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    /// <summary>
    /// Picks one of four outcomes: in one-file mode it reopens the file picker page; with an empty
    /// list it loads the backup history; with a valid LastSelected it reselects that entry;
    /// otherwise it shows the content page.
    /// </summary>
    public void LoadBackupDataList()
    {
        if (IsOneFile)
        {
            ManuallySelectFile();
            return;
        }
        else if (BackupDataLists?.Count == 0)
        {
            // Set here before the history is read; AutoSelectedBackupDataFirtTime clears it only
            // when no usable backup is found.
            IsLoadingData = true;
            // The page works on its own copy; the service keeps its history.
            var list = _bnrService.GetBackupDataHistory();
            BackupDataLists = list.Clone();

            AutoSelectedBackupDataFirtTime();
            return;
        }
        else if (LastSelected >= 0 && LastSelected < BackupDataLists?.Count)
        {
            var item = BackupDataLists[LastSelected];
            ScrollIntoItem(item);
            backupDataListView.SelectedItem = item;
            return;
        }

        NavigateToPage(typeof(RestoreContentPage));
    }

    /// <summary>
    /// On the UI thread, selects the first entry not marked IsRemoved and stores its index; if
    /// every entry is removed, or the list is empty, it turns off loading and restore and shows the
    /// content page.
    /// </summary>
    private void AutoSelectedBackupDataFirtTime()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            var isNullBackup = true;
            foreach (var item in BackupDataLists)
            {
                if (!item.IsRemoved)
                {
                    isNullBackup = false;
                    ScrollIntoItem(item);
                    backupDataListView.SelectedItem = item;
                    LastSelected = backupDataListView.SelectedIndex;
                    break;
                }
            }

            if (isNullBackup)
            {
                LastSelected = -1;
                IsLoadingData = false;
                IsEnableRestore = false;
                NavigateToPage(typeof(RestoreContentPage));
            }
        });
    }
    
    /// <summary>
    /// Entry point for the restore button. It returns at once unless the current BnR action value
    /// is -1, builds the selection from data, runs the confirmation checks in order (shared device,
    /// watch, WhatsApp), and only then calls BeforeStartRestore on a worker thread.
    /// </summary>
    public async Task RestoreStart(object data)
    {
        Logger.Instance.LogMessage($"+ BnRAction: {_itemService.GetCurrentBnRAction()}");
        if (_itemService.GetCurrentBnRAction() != -1) return;

        // Reset Selection Data
        var restoreData = _itemService.ResetSelectionData4Restore();

        var checkWhatsApp = false;
        // In one-file mode the list plays no part, so 0 is stored instead of the list view's
        // index.
        LastSelected = IsOneFile ? 0 : backupDataListView.SelectedIndex;
        // Cleared so that only a disconnect that happens during this run's dialogs can stop it.
        IsPopupForceHide = false;

        if (IsOneFile)
        {
            OneFileRestoreStart(data, restoreData);
        }
        else
        {
            NormalRestoreStart(data, restoreData, ref checkWhatsApp);
        }

        // TwoPhone Service Check
        if (!await CheckTwoPhone())
        {
            return;
        }

        // ListWatchBackupIds is only filled by CreateGalaxyWearableCategory, so a non-empty value
        // means watch backups were picked.
        var isHasGalaxyWearableBackup = restoreData.ListWatchBackupIds != "";
        if (isHasGalaxyWearableBackup && !await CheckGalaxyWearable())
        {
            // A false result caused by a disconnect aborts the restore; a false result from Skip
            // continues without any watch data.
            if (IsPopupForceHide == true)
                return;

            // Skip removes both watch item types and the watch ids, so the rest of the selection
            // is restored without the watch.
            restoreData.ListWatchBackupIds = "";
            restoreData.ListBnRSupported.Remove((int)ItemType.GalaxyWatchCurrent);
            restoreData.ListBnRSupported.Remove((int)ItemType.GalaxyWatchBackup);
        }

        // ContinueWithWhatsApp may remove WhatsApp from ListSamsungApps, so it must run before
        // those lists are passed to the service below.
        if (checkWhatsApp && !await ContinueWithWhatsApp(restoreData.ListSamsungApps, restoreData.BackupFolderPath))
        {
            return;
        }

        // Written inside the worker lambda and read by nothing after it; the lambda itself
        // navigates or resets the action.
        var ret = false;
        // Preload Transfer Service
        _itemService.SetCurrentBnRAction((int)BnRActionType.Restore);
        LastRestoreFolder = restoreData.BackupFolderPath;
        await Task.Run(() =>
        {
            // Every list is passed as an array together with its count, and the watch,
            // adaptive-app and app-ID values are passed as ';'-joined strings.
            ret = _bnrService.BeforeStartRestore(
                restoreData.BackupFolderPath,
                restoreData.ListSelectedCategories.ToArray(), restoreData.ListSelectedCategories.Count,
                restoreData.ListBnRSupported.ToArray(), restoreData.ListBnRSupported.Count,
                restoreData.ContactAccounts.ToArray(), restoreData.ContactAccounts.Count, restoreData.MessagePeriod,
                restoreData.ListSamsungApps.ToArray(), restoreData.ListSamsungApps.Count,
                restoreData.ListAdaptiveApps, restoreData.ListAppIDs, restoreData.ListWatchBackupIds,
                restoreData.ListSubSettings.ToArray(), restoreData.ListSubSettings.Count,
                restoreData.MultiSelectedFiles.ToArray(), restoreData.MultiSelectedFiles.Count,
                restoreData.MediaOriginTypeSelected.ToArray(), restoreData.MediaOriginTypeSelected.Count,
                IsOneFile, restoreData.ManualItemInfo,
                restoreData.CSVMapSettings.ToArray(), restoreData.CSVMapSettings.Count);

            Logger.Instance.LogMessage($"RestoreStart: {restoreData.BackupFolderPath} --> {ret}");
            if (ret)
            {
                NavigateToPage(typeof(RestoreProgressShellPage));
                return;
            }

            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
        });
        Logger.Instance.LogMessage($"- BnRAction: {_itemService.GetCurrentBnRAction()}");
    }

    /// <summary>
    /// Fills restoreData from a list entry: the action type comes from the Apple flag and the data
    /// type, the supported items are copied, and each checked category adds its own details. A data
    /// value that is not a BackupDataItem leaves restoreData untouched.
    /// </summary>
    private void NormalRestoreStart(object data, RestoreSelectionData restoreData, ref bool checkWhatsApp)
    {
        var backupData = data as BackupDataItem;
        if (backupData == null) return;

        if (backupData.IsApple)
        {
            restoreData.ActionType = RestoreActionType.APPLE;
        }
        else
        {
            // Non-Apple backups are OLD when their data type is DATA_TYPE_OLD and SSM in every
            // other case.
            restoreData.ActionType = backupData.DataType == BackupDataType.DATA_TYPE_OLD
                ? RestoreActionType.OLD
                : RestoreActionType.SSM;
        }

        restoreData.BackupFolderPath = backupData.Path;
        // Copied into a new list because the wearable step and RestoreStart remove entries from
        // it, which must not change the backup item.
        restoreData.ListBnRSupported = backupData.ListBnRSupportedItems.ToList();

        restoreData.BackupName = backupData.Name;
        restoreData.UserInputName = backupData.UserInputName;

        // 체크된 목록만 강제 복원하도록 수정
        foreach (var category in backupData.BackupCategoryItems.OrEmptyIfNull())
        {
            if (!category.Selected) continue;
            // The category ID is added before the switch, so a category that is later skipped,
            // such as Apple media, is still listed as selected.
            restoreData.ListSelectedCategories.Add((int)category.Category);
            switch (category.Category)
            {
                case BnRCategory.CallContacts_Category:
                    CreateCallContactCategory(restoreData, backupData);
                    break;

                case BnRCategory.Messages_Category:
                    CreateMessagesCategory(restoreData, backupData);
                    break;

                case BnRCategory.Apps_Category:
                    // The current flag is passed in and returned, so a true set by an earlier call
                    // is never cleared.
                    checkWhatsApp = CreateAppsCategory(restoreData, checkWhatsApp, backupData);
                    break;

                case BnRCategory.GalaxyWearable_Category:
                    CreateGalaxyWearableCategory(restoreData, backupData);
                    break;

                case BnRCategory.Settings_Category:
                    CreateSettingsCategory(restoreData, backupData);
                    break;

                case BnRCategory.Audio_Category:
                case BnRCategory.Images_Category:
                case BnRCategory.Videos_Category:
                case BnRCategory.DocFiles_Category:
                    // Here continue moves on to the next category of the foreach, so Apple backups
                    // send no media file list.
                    if (backupData.IsApple) continue;

                    // A category with no entry in the Multimedia map adds no files.
                    backupData.Multimedia.TryGetValue(category.Category, out var multimedia);
                    if (multimedia != null)
                    {
                        var files = GetMultimediaFileSelected((int)category.Category, multimedia.Folders,
                            multimedia.HiddenFiles);
                        restoreData.MultiSelectedFiles.AddRange(files);

                        // The original-file option is sent only for images and videos, even when
                        // it is set for audio or documents.
                        if (multimedia.OriginalSelected)
                        {
                            if (category.Category is BnRCategory.Images_Category or BnRCategory.Videos_Category)
                            {
                                restoreData.MediaOriginTypeSelected.Add((int)category.Category);
                            }
                        }
                    }
                    break;
            }
        }

        // Runs only when the backup supports the apps category and every category is checked.
        if (backupData.ListBnRSupportedItems.Any(i => i == (int)BnRCategory.Apps_Category))
        {
            // 하나라도 선택 안되어있으면 선택해제시킴
            if (!backupData.BackupCategoryItems.Any(c => !c.Selected))
            {
                // With every category checked, Messages_Category is added even though the loop
                // above already added it for a checked messages category.
                restoreData.ListSelectedCategories.Add((int)BnRCategory.Messages_Category);
            }
        }
    }

    /// <summary>
    /// Puts the ItemType of each checked sub-setting, from every settings group, into
    /// ListSubSettings.
    /// </summary>
    private static void CreateSettingsCategory(RestoreSelectionData restoreData, BackupDataItem backupData)
    {
        foreach (var item in backupData.Settings.OrEmptyIfNull())
        {
            foreach (var items in item.Value.OrEmptyIfNull())
            {
                if (!items.Selected) continue;
                restoreData.ListSubSettings.Add((int)items.ItemType);
            }
        }
    }

    /// <summary>
    /// Gathers the checked watch item types and ';'-joined IDs of watch backups (IDs 7 and 9 give
    /// "7;9;"), then removes from ListBnRSupported each wearable type in ItemCategoryGalaxyWearable
    /// that was not checked.
    /// </summary>
    private static void CreateGalaxyWearableCategory(RestoreSelectionData restoreData, BackupDataItem backupData)
    {
        var listWatchItemSelected = new HashSet<ItemType>();
        foreach (var item in backupData.Wearables.OrEmptyIfNull())
        {
            foreach (var items in item.Value.OrEmptyIfNull())
            {
                if (!items.Selected) continue;

                listWatchItemSelected.Add(items.ItemType);
                if (items.ItemType == ItemType.GalaxyWatchBackup)
                    restoreData.ListWatchBackupIds += items.WatchBackupId + ";";
            }
        }

        foreach (var s in ItemCategoryGalaxyWearable)
        {
            if (!listWatchItemSelected.Contains(s))
                restoreData.ListBnRSupported.Remove((int)s);
        }
    }

    /// <summary>
    /// Sorts each checked app by kind: third-party apps go to ListSamsungApps by ItemType, adaptive
    /// apps to ListAdaptiveApps by name, and all others to ListAppIDs by package name, the last two
    /// as ';'-terminated strings. It returns the WhatsApp flag for RestoreStart.
    /// </summary>
    private static bool CreateAppsCategory(RestoreSelectionData restoreData, bool checkWhatsApp, BackupDataItem backupData)
    {
        var applications = backupData.Applications.OrEmptyIfNull();
        foreach (var app in applications)
        {
            if (!app.Selected) continue;

            // 사이드로드 앱들
            if (app.AppType == AppType.ThirdPartyApp)
            {
                restoreData.ListSamsungApps.Add((int)app.ItemType);
                // Only WhatsApp from an Apple backup needs the WhatsApp confirmation in
                // RestoreStart.
                if (app.ItemType == ItemType.WhatsApp && backupData.IsApple)
                    checkWhatsApp = true;
            }
            // 어댑티브 앱
            else if (app.AppType == AppType.AdaptiveApp)
            {
                var appName = app.AdaptiveItem.Name;
                restoreData.ListAdaptiveApps += appName + ";";
            }
            // 일반앱
            else
            {
                var appName = app.ApkFile.apkListWrapper.ApkPkgName;
                restoreData.ListAppIDs += appName + ";";
            }
        }

        // 항목에서 확인할때와 클래스 의 확인 다른 현상 발생.(추가앱이 있을떄 전체앱에 체크가 되지 않았는데, 실제 체크일때만 발생하여 추가
        if (applications.Count() > 0 && restoreData.ListBnRSupported.Contains((int)ItemType.SpecificApp1))
        {
            // True only when no app in the backup is unchecked; one unchecked app keeps
            // SpecificApp1 out.
            bool allSelected = !applications.Any(app => !app.Selected);
            if (allSelected)
            {
                restoreData.ListSamsungApps.Add((int)ItemType.SpecificApp1);
            }
        }

        return checkWhatsApp;
    }

    /// <summary>
    /// Takes only the first checked period; if none is checked, MessagePeriod keeps its reset
    /// value.
    /// </summary>
    private static void CreateMessagesCategory(RestoreSelectionData restoreData, BackupDataItem backupData)
    {
        foreach (var period in backupData.MessagePeriods.OrEmptyIfNull().Where(period => period.Selected))
        {
            restoreData.MessagePeriod = period.PeriodItem;
            break;
        }
    }

    /// <summary>
    /// Sends every supported contact account, checked or not; the user's choice travels in
    /// Supported, and unsupported accounts are left out.
    /// </summary>
    private static void CreateCallContactCategory(RestoreSelectionData restoreData, BackupDataItem backupData)
    {
        foreach (var item in backupData.ContactItems.OrEmptyIfNull())
        {
            if (!item.IsSupported) continue;

            restoreData.ContactAccounts.Add(new SContactItem
            {
                ContactType = item.Name,
                Count = item.Count,
                Size = item.Size,
                Supported = item.Selected
            });
        }
    }

    /// <summary>
    /// In one-file mode data is a two-element list: the ManualRestoreItem at index 0 and an
    /// optional list of CSV mappings at index 1. If the first element is not a ManualRestoreItem,
    /// only the action type is set.
    /// </summary>
    private static void OneFileRestoreStart(object data, RestoreSelectionData restoreData)
    {
        restoreData.ActionType = RestoreActionType.ONE_FILE;
        var items = data as List<object>;
        var item = items[0] as ManualRestoreItem;
        var csvMapInfo = items[1] as List<CSVMappingSetting>;
        if (item == null) return;

        // The display name is the localized name of the item type, not the file name, which goes
        // into ManualItemInfo.
        ConstValues.BackupItemTypeTranslationsDictionary.GetTextFromDictionary((ItemType)item.ItemType, out var translation);
        restoreData.BackupFolderPath = item.Path;
        restoreData.BackupName = translation.GetLocalized();
        restoreData.ManualItemInfo = new SManualRestoreInfo
        {
            Path = item.Path,
            Name = item.Name,
            SavedTime = item.SavedTime,
            ItemType = (int)item.ItemType

        };
        // Without mappings the reset CSVMapSettings is kept, so an empty count is passed to the
        // service.
        if (csvMapInfo != null)
        {
            restoreData.CSVMapSettings = csvMapInfo;
        }
    }

    /// <summary>
    /// Asks the service about WhatsApp in the backup folder. Result 1 shows a confirm dialog and
    /// cancel stops the restore; result 2 shows a continue dialog and, on continue, removes
    /// WhatsApp from items so the rest is restored; any other result returns true with no dialog.
    /// </summary>
    private async Task<bool> ContinueWithWhatsApp(List<int> items, string backupFolderPath)
    {
        var ret = _bnrService.CheckWhatsApp(backupFolderPath);
        if (ret == 1)
        {
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
            _dialog.Title = string.Format("MSG_WhatsApp_PopupTitle1".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            _dialog.Content = string.Format("MSG_WhatsappIOSRestorePopup6".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
            var result = await _dialog.ShowAsync();
            ReleaseDialog();

            // A dialog closed by a disconnect counts as a cancel whatever result it returned.
            if (IsPopupForceHide || result != OneUIContentDialogResult.Primary)
                return false;
        }
        else if (ret == 2)
        {
            var msg = string.Format("MSG_WhatsappIOSRestorePopup7".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            // The message is built from five localized lines joined with newlines, each with its
            // product name filled in.
            msg += "\n" + string.Format("MSG_WhatsappIOSRestorePopup2".GetLocalized(), "MNU_SmartSwitch".GetLocalized());
            msg += "\n" + string.Format("MSG_WhatsappIOSRestorePopup3".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            msg += "\n" + string.Format("MSG_WhatsappIOSRestorePopup4".GetLocalized(), "MSG_iTunes".GetLocalized());
            msg += "\n" + string.Format("MSG_WhatsappIOSRestorePopup5".GetLocalized(), "MNU_SmartSwitch".GetLocalized());

            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
            _dialog.Title = string.Format("MSG_WhatsApp_PopupTitle".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            _dialog.Content = msg;
            _dialog.Action1ButtonText = "MNU_Continue".GetLocalized();
            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
            var result = await _dialog.ShowAsync();
            ReleaseDialog();

            if (IsPopupForceHide || result != OneUIContentDialogResult.Primary)
                return false;
            items.Remove((int)ItemType.WhatsApp);
        }

        return true;
    }

    /// <summary>
    /// Shows a continue/cancel dialog only when the profile's DevInfo has UserOwner set to
    /// "TwoPhone"; any other device passes straight through with true.
    /// </summary>
    private async Task<bool> CheckTwoPhone()
    {
        var devInfo = _profileService.DevInfo;
        if (devInfo != null
            && devInfo.ContainsKey("UserOwner")
            && devInfo["UserOwner"].ToString() == "TwoPhone")
        {
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
            _dialog.Title = "MNU_TwophoneService".GetLocalized();
            _dialog.Content = $"{"MSG_TwophoneServiceDescription6".GetLocalized()}\n{"MSG_TwophoneServiceDescription7".GetLocalized()}";
            _dialog.Action1ButtonText = "MNU_Continue".GetLocalized();
            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
            var result = await _dialog.ShowAsync();
            ReleaseDialog();

            if (IsPopupForceHide || result != OneUIContentDialogResult.Primary)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the CategoryInfoExtra array from the profile and looks for the first
    /// GALAXYWATCH_BACKUP entry; when its WearBackupList has at least one element, it asks whether
    /// to continue or skip the watch data. A missing key or an empty list returns true with no
    /// dialog.
    /// </summary>
    private async Task<bool> CheckGalaxyWearable()
    {
        var devInfo = _profileService.DevInfo;
        if (devInfo != null
            && devInfo.ContainsKey("CategoryInfoExtra"))
        {
            var isHasGalaxyWatchBackupData = false;
            foreach (JToken j in devInfo["CategoryInfoExtra"] as JArray)
            {
                var info = (JObject)j;
                if (info.ContainsKey("Type")
                    && info["Type"].ToString() == "GALAXYWATCH_BACKUP"
                    && info.ContainsKey("Extra"))
                {
                    var extra = info["Extra"] as JObject;
                    // A GALAXYWATCH_BACKUP entry without WearBackupList ends the search and counts
                    // as having no watch backup data.
                    if (!extra.ContainsKey("WearBackupList")) break;

                    isHasGalaxyWatchBackupData = (extra["WearBackupList"] as JArray).Count > 0;
                    break;
                }
            }

            if (isHasGalaxyWatchBackupData)
            {
                CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                _dialog.Title = "MNU_GalaxyWearable".GetLocalized();
                _dialog.Content = "MSG_RestoreGalaxyWearableExistPopupContent".GetLocalized();
                _dialog.Action1ButtonText = "MNU_Continue".GetLocalized();
                _dialog.Action2ButtonText = "MNU_Skip".GetLocalized();
                var result = await _dialog.ShowAsync();
                ReleaseDialog();

                // Skip, or a dialog closed by a disconnect, returns false; the caller tells them
                // apart by IsPopupForceHide.
                if (IsPopupForceHide || result == OneUIContentDialogResult.Secondary)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Collects the checked files from each visible folder plus every file in the hidden folder
    /// whatever its Selected flag, tagging each with the category ID.
    /// </summary>
    private List<SFile> GetMultimediaFileSelected(int category, ObservableCollection<Core.Models.Multimedia.MultimediaFolder> multimediaFolders, Core.Models.Multimedia.MultimediaFolder hiddenFolder)
    {
        List<SFile> ret = [];

        var folders = multimediaFolders.OrEmptyIfNull();
        foreach (var folder in folders)
            foreach (var file in folder.Files.OrEmptyIfNull())
                if (file.Selected)
                    ret.Add(new SFile { _itemType = file.ItemType, _fileInfo = file.FileInfo, _category = category });

        foreach (var file in hiddenFolder.Files.OrEmptyIfNull())
            ret.Add(new SFile { _itemType = file.ItemType, _fileInfo = file.FileInfo, _category = category });

        return ret;
    }

    /// <summary>
    /// Runs the folder picker from a worker task; the picker is bound to the main window handle,
    /// and a new token source lets the disconnect handler cancel it. A chosen folder goes to the
    /// service, whose answer comes back through OnAddBackupHistoryInFolderEvent.
    /// </summary>
    public void AddBackupData()
    {
        Task.Run(async () =>
        {
            try
            {
                var hwnd = WindowNative.GetWindowHandle((App.Current.GetMainWindow() as AppShell));
                var folderPicker = new FolderPicker { FileTypeFilter = { "*" } };
                InitializeWithWindow.Initialize(folderPicker, hwnd);
                // The old source is disposed before it is replaced, so each picker call has its
                // own token.
                cancellationToken?.Dispose();
                cancellationToken = new CancellationTokenSource();
                var resultFolder = await folderPicker.PickSingleFolderAsync().AsTask(cancellationToken.Token);
                if (resultFolder != null)
                    _bnrService.AddBackupHistoryInFolder(resultFolder.Path);
            }
            catch (Exception)
            {
                if (cancellationToken?.IsCancellationRequested == true)
                {
                    Logger.Instance.LogMessage($"Folder Picker force close");
                }
            }
        });
    }

    /// <summary>
    /// Handles the service's answer to an added folder. Successfully adds the item, ErrorDuplicate
    /// shows a notice, and both then select the entry with the same path; ErrorNoData shows a
    /// no-data notice.
    /// </summary>
    private void OnAddBackupHistoryInFolderEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            if (obj is AddBackupHistoryResult result)
            {
                // Successfully and ErrorDuplicate both end with the matching entry scrolled into
                // view and selected.
                if (result.Status == (int)AddBackupHistoryStatus.Successfully ||
                    result.Status == (int)AddBackupHistoryStatus.ErrorDuplicate)
                {
                    if (result.Status == (int)AddBackupHistoryStatus.Successfully)
                    {
                        BackupDataLists.Add(result.ItemData);
                        // The list is rebuilt with non-Apple backups first and Apple backups after
                        // them, each group newest first: an older A, a newer B and an Apple C
                        // become B, A, C.
                        var nonAppleItems = BackupDataLists.Where((BackupDataItem wh) => !wh.IsApple)
                            .OrderByDescending((BackupDataItem c) => c.Date);
                        var appleItems = BackupDataLists.Where((BackupDataItem wh) => wh.IsApple)
                            .OrderByDescending((BackupDataItem c) => c.Date);
                        BackupDataLists = new ObservableCollection<BackupDataItem>(nonAppleItems);
                        foreach (var item in appleItems)
                        {
                            BackupDataLists.Add(item);
                        }
                    }
                    else
                    {
                        CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                        _dialog.Title = "MNU_Notice".GetLocalized();
                        _dialog.Content = string.Format("MSG_DuplicateContent".GetLocalized(), "MSG_SelectedItem".GetLocalized(),
                            "MNU_BackupInfomation".GetLocalized());
                        _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
                        _dialog.Action2ButtonText = "";
                        // Cleared right before showing, so only a disconnect during this dialog
                        // skips the selection below.
                        IsPopupForceHide = false;
                        await _dialog.ShowAsync();
                        ReleaseDialog();

                        if (IsPopupForceHide) return;
                    }

                    var firstItem = BackupDataLists
                        .OrEmptyIfNull()
                        .Where((BackupDataItem wh) => wh.Path == result.ItemData.Path)
                        .FirstOrDefault();

                    if (firstItem != null)
                    {
                        ScrollIntoItem(firstItem);
                        backupDataListView.SelectedItem = firstItem;
                    }
                }
                else if (result.Status == (int)AddBackupHistoryStatus.ErrorNoData)
                {
                    CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                    _dialog.Title = "MNU_Notice".GetLocalized();
                    _dialog.Content = "MSG_NoItemToRestore".GetLocalized();
                    _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                    _dialog.Action2ButtonText = "";
                    await _dialog.ShowAsync();
                    ReleaseDialog();
                }
            }
        });
    }

    /// <summary>
    /// A finished backup is put at the top and LastSelected set to 0, so LoadBackupDataList
    /// reselects it; LastRestoreFolder is cleared as well.
    /// </summary>
    private void OnBackupCompletedWithBackupHistoryEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if (obj is BackupDataItem result)
            {
                BackupDataLists.Insert(0, result);
            }

            LastSelected = 0;
            LastRestoreFolder = "";
        });
    }

    /// <summary>
    /// For each deleted backup, removes the first list entry whose path matches its location,
    /// resets LastSelected to the first entry not marked removed (or -1), and then tells the
    /// service to drop the same items. With an empty list the handler does nothing, not even the
    /// service call.
    /// </summary>
    private void OnDeleteBackupFileEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if (obj is List<BackupInfo> list)
            {
                if (BackupDataLists?.Count > 0)
                {
                    foreach (var backupFile in list)
                    {
                        var deleteItems = BackupDataLists.Where(x => x.Path == backupFile.BackupLocation);

                        if (deleteItems != null)
                        {
                            if (deleteItems.OrEmptyIfNull().Count() > 0)
                                BackupDataLists.Remove(deleteItems.FirstOrDefault());
                        }
                    }

                    LastSelected = -1;
                    foreach (var item in BackupDataLists)
                    {
                        if (!item.IsRemoved)
                        {
                            LastSelected = BackupDataLists.IndexOf(item);
                            break;
                        }
                    }

                    _bnrService.RemoveBackupDataItem(list);
                }
            }
        });
    }

    private void OnRestoreAvailable(RestoreAvailableEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            IsEnableRestore = e.IsAvailable;
            // The CSV flag is taken only in one-file mode; in list mode the event's CSV value is
            // ignored.
            if (IsOneFile) IsRestoreCSV = e.IsRestoreCSV;
        });
    }

    private void OnSavingCSVFileEvent(SavingCSVFileEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            IsSavingCSVFile = e.IsSaving;
        });
    }

    /// <summary>
    /// While loading, restore is disabled. When loading ends with FUS mode on, the mode is switched
    /// off first, so the automatic restore of the LastSelected entry runs only once.
    /// </summary>
    private void OnBackupDataLoading(BackupDataLoadingEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            IsLoadingData = e.IsLoading;
            if (IsLoadingData)
            {
                IsEnableRestore = false;
            }
            // When registering supports only one fus backup acquisition
            else if (_bnrService.GetFUSBnRMode())
            {
                _bnrService.SetFUSBnRMode(false);
                if (LastSelected >= 0) await RestoreStart(BackupDataLists[LastSelected]);
            }
        });
    }

    /// <summary>
    /// A false status opens a checking dialog; a true status hides it. If the dialog closes before
    /// a true status arrives, the restore is cancelled; the disconnect handler sets the finished
    /// flag first, so a disconnect does not also call CancelPopup.
    /// </summary>
    private void OnRestoreInstallAppCheckingEvent(object status)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            if (status is bool stateFinished)
            {
                IsCheckInstallIOSAppFinished = stateFinished;
                if (stateFinished)
                {
                    _dialog?.Hide();
                }
                else
                {
                    CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                    _dialog.Title = "MSG_CheckInstallIOSAppTitle1".GetLocalized();
                    _dialog.Content = new RestoreInstallIOSAppChecking();
                    await _dialog.ShowAsync();
                    ReleaseDialog();

                    if (!IsCheckInstallIOSAppFinished) CancelPopup();
                }
            }
        });
    }

    /// <summary>
    /// Builds one of three app-data alerts with stacked buttons. The primary button resets the
    /// action and closes the main window; any other answer lets the service go on. Nothing happens
    /// if a disconnect closed the dialog.
    /// </summary>
    private void OnRestoreAlert3PartyCheckingEvent(object PopupType)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            if (PopupType is AlertPopupType _popupType)
            {
                switch(_popupType)
                {
                    case AlertPopupType.Alert_NoData_Line:
                        {
                            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                            _dialog.ButtonOrientation = Orientation.Vertical;
                            _dialog.Action1ButtonText = "MNU_Close_SmartSwitch".GetLocalized();
                            _dialog.Content = new RestoreQRAlert(AlertPopupType.Alert_NoData_Line);
                            _dialog.Title = (string.Format("MSG_LineIOSRestoration_PopupTitle".GetLocalized(), "MNU_LINE".GetLocalized()));
                            _dialog.Action2ButtonText = string.Format("MSG_LineIOSRestoration5".GetLocalized(), "MNU_LINE".GetLocalized());
                        }
                        break;
                    case AlertPopupType.Alert_NoData_WhatsApp:
                        {
                            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                            _dialog.ButtonOrientation = Orientation.Vertical;
                            _dialog.Action1ButtonText = "MNU_Close_SmartSwitch".GetLocalized();
                            _dialog.Content = new RestoreQRAlert(AlertPopupType.Alert_NoData_WhatsApp);
                            _dialog.Title = (string.Format("MSG_WhatsApp_PopupTitle".GetLocalized(), "MNU_WhatsApp".GetLocalized()));
                            _dialog.Action2ButtonText = string.Format("MSG_LineIOSRestoration5".GetLocalized(), "MNU_WhatsApp".GetLocalized());
                        }
                        break;
                    case AlertPopupType.Alert_DataExpired_Line:
                        {
                            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                            _dialog.ButtonOrientation = Orientation.Vertical;
                            _dialog.Action1ButtonText = "MNU_Close_SmartSwitch".GetLocalized();
                            _dialog.Content = new RestoreQRAlert(AlertPopupType.Alert_DataExpired_Line);
                            _dialog.Title = ("MNU_LineBackupExpired".GetLocalized());
                            _dialog.Action2ButtonText = string.Format("MSG_LineIOSRestoration5".GetLocalized(), "MNU_LINE".GetLocalized());
                        }
                        break;
                }
                IsPopupForceHide = false;
                OneUIContentDialogResult result = await _dialog?.ShowAsync();
                ReleaseDialog();
                if (!IsPopupForceHide)
                {
                    if (result == OneUIContentDialogResult.Primary)
                    {
                        _itemService.SetCurrentBnRAction((int)BnRActionType.None);
                        App.Current.GetMainWindow()?.Close();
                    }
                    else RestoreContinue();
                }

            }
        });
    }

    /// <summary>
    /// Fail events are ignored unless a restore is the current action.
    /// </summary>
    private void OnPopupRestoreFailedEvent(object data)
    {
        if(_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
        {
            return;
        }

        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            if (data is BnRPopupFailInfo popupInfo)
            {
                switch (popupInfo.type)
                {
                    case BnRPopupFailInfo.PopupFailType.FailedByAsyncWorking:
                        CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                        _dialog.Title = "MNU_Notice".GetLocalized();
                        _dialog.Content = "MSG_RestoreDataFromDeviceTryAgain1".GetLocalized();
                        _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                        await _dialog.ShowAsync();
                        ReleaseDialog();

                        if (!IsPopupForceHide)
                            NavigateToPage(typeof(BackupAndRestorePage));
                        break;

                    case BnRPopupFailInfo.PopupFailType.FailedByUnplug:
                        var strMessageID = string.Empty;
                        // For the "USB3.0" case the message names the backup being restored and
                        // adds two USB 3.0 lines; any other unplug case uses a general two-line
                        // message.
                        if (popupInfo.strMessage == "USB3.0")
                        {
                            var selectionData = _itemService.GetSelectionData4Restore();
                            strMessageID = string.Format("{0}\n- {1}\n- {2}", string.Format("MSG_RestoreCancel_Disconnect2".GetLocalized(), selectionData.BackupName), "MSG_USB30DisconnectedMessage1".GetLocalized(), "MSG_USB30DisconnectedMessage2".GetLocalized());
                        }
                        else strMessageID = string.Format("{0}\n{1}", "MSG_RestoreFailByDisconnectMessage1".GetLocalized(), "MSG_RestoreFailByDisconnectMessage2".GetLocalized());

                        CreateDialog(_xamlRoot, DialogWidthSizeEnum.Size540);
                        _dialog.Title = "MNU_Notify".GetLocalized();
                        _dialog.Content = strMessageID;
                        _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                        // Marks this dialog so the disconnect handler that follows the unplug does
                        // not hide it.
                        _popupType = BnRPopupFailInfo.PopupFailType.FailedByUnplug;
                        await _dialog.ShowAsync();
                        ReleaseDialog();
                        break;

                    case BnRPopupFailInfo.PopupFailType.FailedByFullMemory:
                        if (!IsPopupForceHide)
                            NavigateToPage(typeof(RestoreProgressCancelledPage));
                        break;
                }
            }
        });
    }

    /// <summary>
    /// Resets the page on disconnect: the action goes to None, the list and modes are cleared, and
    /// awaiting dialog code is told the close was forced. The open dialog is hidden unless it is
    /// the unplug failure notice, and any open folder picker is cancelled.
    /// </summary>
    private void OnDeviceDisconnectedEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            // Data Init
            BackupDataLists?.Clear();
            IsOneFile = false;
            IsRestoreCSV = false;

            IsPopupForceHide = true;
            // Set so that the install-check dialog, once hidden, does not also trigger
            // CancelPopup.
            IsCheckInstallIOSAppFinished = true;
            if (_popupType != BnRPopupFailInfo.PopupFailType.FailedByUnplug)
                _dialog?.Hide();
            _popupType = BnRPopupFailInfo.PopupFailType.None;
            cancellationToken?.Cancel();
        });
    }

    /// <summary>
    /// Hides the open dialog when a device starts connecting, unless its text content contains "USB
    /// 3.0"; a dialog whose content is not a string is always hidden.
    /// </summary>
    private void OnDeviceConnectingEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            var content = _dialog?.Content ?? string.Empty;
            if ((content as string ?? string.Empty).IndexOf("USB 3.0") == -1)
                _dialog?.Hide();
        });
    }

    /// <summary>
    /// The service calls below run on worker tasks so the UI thread is not blocked; neither is
    /// awaited.
    /// </summary>
    public void CancelPopup()
    {
        Task.Run(() =>
        {
            _bnrService.BnRCancel();
        });
    }

    private void RestoreContinue()
    {
        Task.Run(() =>
        {
            _bnrService.ResetEventAndContinue();
        });
    }

    /// <summary>
    /// Switches to one-file mode, clears the list selection and opens the file page, passing
    /// IsRestoreCSV as the navigation parameter.
    /// </summary>
    public void ManuallySelectFile()
    {
        IsOneFile = true;
        backupDataListView.SelectedIndex = -1;
        NavigateToPage(typeof(RestoreByFilePage), IsRestoreCSV);
    }

    /// <summary>
    /// Scrolls the entry after item into view before item itself, so the chosen entry ends up with
    /// its next entry also visible; the last entry is scrolled to directly.
    /// </summary>
    private void ScrollIntoItem(BackupDataItem item)
    {
        if (BackupDataLists?.Count > 0)
        {
            if (item != BackupDataLists.Last())
            {
                var index = BackupDataLists.IndexOf(item) + 1;
                var next = BackupDataLists[index];
                backupDataListView.ScrollIntoView(next);
            }

            backupDataListView.ScrollIntoView(item);
        }
    }
}
