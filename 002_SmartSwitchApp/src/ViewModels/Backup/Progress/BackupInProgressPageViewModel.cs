/*
 * Drives the backup progress page. It subscribes to the backup service's events: start, progress,
 * loading, item, remaining time, completion, failure and popups. It turns each event into
 * localized text on bindable properties and opens dialogs when the service asks for input. Most
 * handlers first check that the current action recorded in the item service is Backup, and
 * property changes made from service events are queued through the UI thread service.
 * CheckTranfserChatApp or StartBackup begins a run, and completion, failure, cancel or a popup
 * choice navigates away. IsPopupForceHide, set when the device disconnects, makes every awaiting
 * dialog continuation stop before acting on its result.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using Samsung.OneUI.WinUI.Controls;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using SmartSwitchApp.Core.Utils;

using SmartSwitchApp.Converters;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Events;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Backup.Progress;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Linq;
using System.Threading.Tasks;

using static SmartSwitchApp.Helpers.ResourceExtensions;
using static SmartSwitchApp.DataTypes.Collections.CollectionExtension;
using static SmartSwitchApp.Core.Models.BnRTypes;
using CommunityToolkit.WinUI;
using SmartSwitchApp.Services;
using System.Text;
namespace SmartSwitchApp.ViewModels.Backup.Progress;

public class BackupInProgressPageViewModel : TransientViewModel
{
    /// <summary>
    /// Cast to DialogWidthSizeEnum and passed to CreateDialog by every dialog this view model
    /// opens.
    /// </summary>
    private const int DialogWidth = 540;

    private readonly IBnRService _bnrService;
    private readonly INavigationService _navigationService;
    private readonly IDeviceManager _deviceManager;
    private readonly IUIThreadService _uiThreadService;
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly IItemService _itemService;
    private readonly IProfileService _profileService;
    private readonly IEtcService _etcService;
    private readonly IPreferenceService _preferenceService;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Subscription returned by the event aggregator in RegisterHandlers; disposing it in
    /// UnregisterHandlers stops app close notifications.
    /// </summary>
    private Events<AppCloseEvent> _enableAppCloseEvent;
    private string _backupInProgressPageTitle;
    private string _backupInProgressPageDescription;
    private string _backupPercentage;
    private string _backupTimeRemainig;
    private string _backupStep;
    private bool _isEnableCancel;
    /// <summary>
    /// Turns on the chat app notice once CheckTranfserChatApp finds at least one messaging app in
    /// the selection.
    /// </summary>
    private bool _IsAppChatDataNotice;
    /// <summary>
    /// Filled by CheckTranfserChatApp with messaging apps whose chat history is carried with the
    /// backup.
    /// </summary>
    private ObservableCollection<ChatAppInfo> _appsTranfserAuto;
    /// <summary>
    /// Filled by CheckTranfserChatApp with messaging apps whose chats the user has to back up by
    /// hand.
    /// </summary>
    private ObservableCollection<ChatAppInfo> _appsBackupManual;
    /// <summary>
    /// Selection data captured by the last StartBackup. The first progress event reads it for the
    /// description, and ReleaseResources frees its unmanaged pointers. It is null until StartBackup
    /// runs.
    /// </summary>
    private BackupSelectionData _backupData;
    


    public BackupInProgressPageViewModel(
        IBnRService bnrService,
        IDeviceManager deviceManager,
        INavigationService navigationService,
        IUIThreadService uiThreadService,
        IBackupResultInformations backupResultInformations,
        IItemService itemService,
        IProfileService profileService,
        IEtcService etcService,
        IPreferenceService preferenceService,
        IEventAggregator eventAggregator)
    {
        this._bnrService = bnrService;
        this._navigationService = navigationService;
        this._uiThreadService = uiThreadService;
        this._backupResultInformations = backupResultInformations;
        this._deviceManager = deviceManager;
        this._itemService = itemService;
        this._profileService = profileService;
        this._etcService = etcService;
        this._preferenceService = preferenceService;
        this._eventAggregator = eventAggregator;
        this.InitializeBase();
    }

    /// <summary>
    /// Resets every displayed value to its pre-start state: preparing title, loading step, empty
    /// percentage and time, no chat notice, and Cancel disabled until OnBnRStartEvent enables it.
    /// BackupInitialized false means the next progress event swaps in the backing-up title.
    /// </summary>
    protected override void Initialize()
    {
        this.BackupInProgressPageTitle = string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_PreparingBacupData".GetLocalized(), _deviceManager.GetDeviceName());
        this.BackupInProgressPageDescription = "MSG_DontCloseSSMDuringBackingUp".GetLocalized() + Environment.NewLine + "MSG_OpenBackupFileIndex".GetLocalized();

        this.BackupStep = "MSG_LoadingMessage".GetLocalized();

        this.BackupPercentage = "";
        this.BackupTimeRemainig = "";
        this.IsAppChatDataNotice = false;
        this.AppsTranfserAuto = new ObservableCollection<ChatAppInfo>();
        this.AppsBackupManual = new ObservableCollection<ChatAppInfo>();
        this.BackupInitialized = false;
        this.IsConfirmPassWordOnMobile = false;
        this.EnableCancel = false;
    }

    /// <summary>
    /// Frees the unmanaged buffers of the last backup selection when the view model is torn down.
    /// </summary>
    protected override void Uninitialize()
    {
        ReleaseResources();
    }

    /// <summary>
    /// Each subscription here has a matching removal in UnregisterHandlers; one added here without
    /// a removal there would keep this instance receiving service events after the page is left.
    /// </summary>
    protected override void RegisterHandlers()
    {
        this._bnrService.OnBnRProgressEvent += OnBnRProgressEvent;
        this._bnrService.OnBnRFilenameChangedEvent += OnBnRFilenameChangedEvent;
        this._bnrService.OnBnRLoadingEvent += OnBnRLoadingEvent;
        this._bnrService.OnBnRRemainingTime += OnDeviceSSMBackupRemainigTimeEvent;
        this._bnrService.OnBnRItemProgress += OnBnRItemProgressEvent;
        this._bnrService.OnBackupCompleted += OnBackupCompleted;
        this._bnrService.OnFailed += OnFailed;
        this._bnrService.OnPopupFailedEvent += OnPopupBackupFailedEvent;
        this._bnrService.OnPopupEventArrived += OnPopupEventArrived;
        this._bnrService.OnBnRStartEvent += OnBnRStartEvent;

        this._deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
        this._enableAppCloseEvent = this._eventAggregator.Subscribe<AppCloseEvent>(OnAppCloseEvent);
    }

    protected override void UnregisterHandlers()
    {
        this._bnrService.OnBnRProgressEvent -= OnBnRProgressEvent;
        this._bnrService.OnBnRFilenameChangedEvent -= OnBnRFilenameChangedEvent;
        this._bnrService.OnBnRLoadingEvent -= OnBnRLoadingEvent;
        this._bnrService.OnBnRRemainingTime -= OnDeviceSSMBackupRemainigTimeEvent;
        this._bnrService.OnBnRItemProgress -= OnBnRItemProgressEvent;
        this._bnrService.OnBackupCompleted -= OnBackupCompleted;
        this._bnrService.OnFailed -= OnFailed;
        this._bnrService.OnPopupEventArrived -= OnPopupEventArrived;
        this._bnrService.OnPopupFailedEvent -= OnPopupBackupFailedEvent;
        this._bnrService.OnBnRStartEvent -= OnBnRStartEvent;


        this._deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
        // The subscription is created only in RegisterHandlers, so this call needs
        // RegisterHandlers to have run first.
        this._enableAppCloseEvent.Dispose();
    }

    /// <summary>
    /// Asks for confirmation before the app closes during a running backup; when no backup is
    /// running the event is ignored.
    /// </summary>
    public void OnAppCloseEvent(AppCloseEvent eventArg)
    {
        if (!eventArg.IsBackuping)
        {
            return;
        }
        // A dialog already on screen means the user is already being asked something, so no second
        // dialog is stacked on it.
        if (_dialog != null)
        {
            return;
        }
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
        {
            // The service is held while the user decides and resumed by RestartBnRService if they
            // decline.
            HoldBnRService();
            CreateDialog(_xamlRoot, (DialogWidthSizeEnum)DialogWidth);
            _dialog.Title = "MNU_Notify".GetLocalized();
            _dialog.Content = string.Format("MSG_WarnCloseWhileWorking".GetLocalized());
            _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
            var action = await _dialog.ShowAsync(null);
            ReleaseDialog();

            // Set when the device disconnected while the dialog was open; the result is then
            // ignored and the service is neither exited nor restarted.
            if (IsPopupForceHide)
            {
                return;
            }
            if (action == OneUIContentDialogResult.Primary)
            {
                // Clearing the current action to -1 makes the Backup checks in the other handlers
                // fail for any events raised while the app exits.
                _itemService.SetCurrentBnRAction(-1);
                App.Current.Exit();
            }
            else
            {
                RestartBnRService();
            }
        }));
    }

    /// <summary>
    /// Sorts the selected apps whose package names are in ConstValues.ListIMApkPkgName into those
    /// whose chat history is carried automatically and those the user must back up by hand. The
    /// names of the hand-backed apps go into IMApps. With at least one such app, it only fills the
    /// notice lists and does not start the backup; with none, it calls StartBackup directly.
    /// </summary>
    public void CheckTranfserChatApp()
    {
        var selectionData = _itemService.GetSelectionData4Backup();
        // IMApps is rebuilt from scratch on each call, so repeated checks don't duplicate names.
        selectionData.IMApps.Clear();
        // A null Apks list becomes an empty list, which leads to the StartBackup branch.
        var imApks = selectionData.Apks?.Where(apk => ConstValues.ListIMApkPkgName.Contains(apk.ApkPkgName)).ToList() ?? [];

        if (imApks?.Count > 0)
        {
            var autoItems = new List<ChatAppInfo>();
            var manualItems = new List<ChatAppInfo>();

            foreach (var apk in imApks.OrEmptyIfNull())
            {
                var chatApp = new ChatAppInfo
                {
                    Name = apk.ApkName,
                    IconPath = apk.Path,
                    Description = ""
                };

                if (apk.IsSupportChatHistory)
                {
                    // Only this one package gets an extra expiry message on its entry.
                    if(apk.ApkPkgName == "jp.naver.line.android")
                    {
                        chatApp.Description = "MSG_LineBackupWillExpire".GetLocalized();
                    }
                    
                    autoItems.Add(chatApp);
                }
                else
                {
                    manualItems.Add(chatApp);
                    selectionData.IMApps.Add(apk.ApkName);
                }
            }

            // New collections replace the old ones, so the bound properties raise change
            // notifications.
            this.AppsTranfserAuto = new ObservableCollection<ChatAppInfo>(autoItems);
            this.AppsBackupManual = new ObservableCollection<ChatAppInfo>(manualItems);
            this.IsAppChatDataNotice = true;
        }
        else
        {
            this.StartBackup();
        }
    }

    /// <summary>
    /// Captures the current selection data and runs the service's start on a worker task, so this
    /// method returns before the backup has begun. It clears IsPopupForceHide so dialogs of the new
    /// run act on their results. It is also called again by the device-memory-full retry after the
    /// backup folder changes.
    /// </summary>
    public void StartBackup()
    {
        IsPopupForceHide = false;
        var backupData = _itemService.GetSelectionData4Backup();
        _backupData = backupData;

        Task.Run(() =>
        {
            // When contacts are also saved as CSV (SpbmAndCsv) the localized CSV headers are handed
            // to the service before the backup starts, so the export uses them.
            if (backupData.ContactSaveType == CallAndContactsSaveType.SpbmAndCsv)
            {
                var localizedData = new List<StringStringKey>();
                // Each CSV header key is paired with its localized text, and the array and its
                // count are passed together.
                var localizationKeys = ConstValues.CSVHeadersList;
                foreach (var key in localizationKeys)
                {
                    localizedData.Add(new StringStringKey() { Key = key, Value = key.GetLocalized() });
                }
                this._bnrService.SetMapResourceTemp(localizedData.ToArray(), localizedData.Count);
            }


            var backupFolderPath = _bnrService.StartBackup();
            // An empty or null path from the service leaves the folder already in the selection
            // data unchanged.
            if (!string.IsNullOrEmpty(backupFolderPath))
            {
                backupData.BackupFolderPath = backupFolderPath;
            }

        });

        // Runs as soon as the task is scheduled, not after the service reports that the backup
        // started.
        OSEnvironmentUtil.PreventSleepMode();
    }

    /// <summary>
    /// The cancel request runs on a worker task, and the page moves to the cancelled page at once,
    /// without waiting for the service to finish cancelling.
    /// </summary>
    public void CancelBackup()
    {
        Task.Run(() =>
        {
            this._bnrService.BnRCancel();
        });
        NavigateToPage(typeof(BackupProgressCancelledPage));
    }

    /// <summary>
    /// Lets the service reset its pending event and go on. It is used when a full-memory popup ends
    /// the run without a retry.
    /// </summary>
    private void BackupContinue()
    {
        Task.Run(() =>
        {
            this._bnrService.ResetEventAndContinue();
        });
    }

    public void SkipSecureFolder()
    {
        Task.Run(() =>
        {
            this._bnrService.SkipSecureFolder();
        });
    }

    public void NavigateToPage(Type page)
    {
        this._navigationService.NavigateToType(page);
    }

    /// <summary>
    /// percentage is on a 0 to 100 scale; dividing by 100 before the P0 format gives a rounded
    /// whole percent in the current culture, so 42.6 becomes 0.426 and shows as 43% in en-US.
    /// </summary>
    private void OnBnRProgressEvent(double percentage)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup)
        {
            return;
        }

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            // The first progress event marks the real start. The title switches from preparing to
            // backing up, and the description gets the many-files warning only when a selected
            // item's type is in ItemCategoryMultimediaFiles.
            if (!this.BackupInitialized)
            {
                this.BackupInitialized = true;
                this.BackupInProgressPageTitle = string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_DataBackup".GetLocalized(), _deviceManager.GetDeviceName());

                var str1 = "MSG_BackupingNotify".GetLocalized();
                var str2 = "MSG_ThereareTooManyFilesInFolder".GetLocalized();
                this.BackupInProgressPageDescription = string.Format(System.Globalization.CultureInfo.CurrentCulture, str1 + (_backupData.BackupSelectedItems.Any(wh => ItemCategoryMultimediaFiles.Contains(wh.ItemType)) ? Environment.NewLine + str2 : ""));
                
            }
            this.BackupPercentage = $"{(percentage / 100).ToString("P0", System.Globalization.CultureInfo.CurrentCulture)}";
        }));
    }

    /// <summary>
    /// Splits seconds into whole hours and minutes and drops the leftover seconds below a minute.
    /// For 3725 seconds, hours is 1 and the remainder of 125 gives 2 minutes. When both are zero,
    /// as for 30 seconds, minutes is raised to 1 so zero time left is never shown. With hours above
    /// zero a zero minute count is kept, so 3659 seconds gives 1 hour and 0 minutes.
    /// </summary>
    private void OnDeviceSSMBackupRemainigTimeEvent(ulong seconds)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup) {
            return;
        }

        ulong hours = seconds / 3600;
        ulong remainingSeconds = seconds % 3600;
        ulong minutes = remainingSeconds / 60;

        if (hours == 0 && minutes == 0)
            minutes = 1;

        // The hour part stays empty for anything under an hour and is still passed to the final
        // format.
        string strTimeLeftHour = "";
        string strTimeLeftMinute = "";
        string strTimeLeft = "";

        // 시간 표시
        if (hours > 0)
        {
            strTimeLeftHour = string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                $"{hours}{"MNU_Hour".GetLocalized()}"
            );
        }

        // 분 표시
        strTimeLeftMinute = string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            $"{minutes}{"MNU_DetailWindowMinute".GetLocalized()}"
        );

        // 최종 문자열 생성
        strTimeLeft = string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            "MNU_RemainTime".GetLocalized(),
            strTimeLeftHour,
            strTimeLeftMinute);

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            // Trimming and collapsing a double space removes the gap an empty hour part can leave
            // in the formatted text.
            this.BackupTimeRemainig = strTimeLeft.Trim().Replace("  ", " ");
        }));
    }
    
    /// <summary>
    /// Shows the job type followed by the last backslash-separated part of the file name, so a file
    /// at a\b\photo.jpg appears as (photo.jpg). A name without backslashes is shown whole.
    /// </summary>
    private void OnBnRFilenameChangedEvent(FileNameJobChangedInfo fileInfo)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup) {
            return;
        }

        string[] @file = fileInfo.StrFileName.Split("\\", System.StringSplitOptions.None);

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            this.BackupStep = fileInfo.StrFileJobType + " (" + @file.Last() + ")";
        }));
    }

    /// <summary>
    /// While loading progress is reported, the step shows the loading message with the localized
    /// display text, the file name when there is one, and the percent. Otherwise it shows the
    /// loading message followed by the raw file name.
    /// </summary>
    private void OnBnRLoadingEvent(FileNameListingChangedInfo fileInfo)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup)
        {
            return;
        }

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            if(fileInfo.bLoadingProgress)
            {
                string formatStepMessage = "";
                if (fileInfo.FileName.Length > 0)
                {
                    var stepDisplayText = fileInfo.DisplayText.GetLocalized();
                    var stepFileName = fileInfo.FileName.GetLocalized();
                    // When the file name has no localized text, the raw name is shown instead.
                    if (stepFileName.Length <= 0)
                    {
                        stepFileName = fileInfo.FileName;
                        
                    }
                    formatStepMessage = stepDisplayText + " (" + stepFileName + ")";
                }
                else
                {
                    formatStepMessage = fileInfo.DisplayText.GetLocalized();
                }

                // The message is empty only when there is no file name and the display text
                // localizes to nothing; the previous step text is then kept.
                if (formatStepMessage != "")
                {
                    // Percent arrives as text. If it parses as a number it gets the same P0
                    // formatting as the main percentage, so "57" becomes 57% in en-US; otherwise
                    // the raw text just gets a percent sign appended.
                    var formatPercentText = string.Format("{0}%", fileInfo.Percent);
                    double parsePercent;
                    if (double.TryParse(fileInfo.Percent, out parsePercent))
                    {
                        formatPercentText = $"{(parsePercent / 100).ToString("P0", System.Globalization.CultureInfo.CurrentCulture)}";
                    }
                    this.BackupStep = $"{"MSG_LoadingMessage".GetLocalized()} ({formatStepMessage} : {formatPercentText})";
                }
                
            }
            else
            {
                this.BackupStep = "MSG_LoadingMessage".GetLocalized() + " " + fileInfo.FileName;
            }
        }));
    }

    /// <summary>
    /// Checks the action type carried in the event itself rather than the one in the item service.
    /// Builds the step text from the localized item resource, and for multimedia items with a
    /// nonzero display total appends current/total, such as 3/10.
    /// </summary>
    private void OnBnRItemProgressEvent(BnRItemStatusInfo info)
    {
        if (info.bnrActionType != (int)BnRActionType.Backup)
        {
            return;
        }

        string strItemStatus = string.Format("MSG_BackupProgress".GetLocalized(), info.strResID.GetLocalized());

        if (info.nTotalItemCountDisplay > 0 && (info.isMultimediaType || info.itemType == (int)ItemType.Application))
        {
            if (info.isMultimediaType)
            {
                strItemStatus = string.Format($"{strItemStatus} {info.nCurrentItemCountDisplay}/{info.nTotalItemCountDisplay}");
            }
            else if (info.itemType == (int)ItemType.Application)
            {
                // Applications show progress only when the current app name is known; an empty
                // name leaves the status empty and the step is not updated.
                strItemStatus = string.Empty;

                if (info.strCurrentFileNameTransfer != "")
                {
                    var appInfo = string.Format("MNU_Application".GetLocalized() + " (" + info.strCurrentFileNameTransfer + ")");
                    strItemStatus = string.Format("MSG_BackupProgress".GetLocalized(), appInfo);
                    strItemStatus = string.Format($"{strItemStatus} {info.nCurrentItemCountDisplay}/{info.nTotalItemCountDisplay}");
                }
            }
        }
        else
        {
            // With no display total, music items show the file being transferred instead of the
            // item name.
            if (info.itemType == (int)ItemType.Music)
            {
                strItemStatus = string.Format("MSG_BackupProgress".GetLocalized(), info.strCurrentFileNameTransfer);
            }
        }

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            // An empty status keeps the previous step text rather than blanking it.
            if (strItemStatus != string.Empty)
            {
                this.BackupStep = strItemStatus;
            }
        }));
    }

    /// <summary>
    /// Hands the per-item results to the result store before navigating, so the result page can
    /// read them. This handler has no action type check, and the action is cleared to -1 only after
    /// navigation.
    /// </summary>
    private void OnBackupCompleted(List<BackupItemResult> backupItemResults)
    {
        _backupResultInformations.UpdateBackupResultData(backupItemResults);

        this._navigationService.Navigate<BackupResultShellPage>(null);
        _itemService.SetCurrentBnRAction(-1);
    }

    private void OnFailed()
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup)
        {
            return;
        }
        // Navigates directly, without going through the UI thread service as most other handlers
        // do.
        NavigateToPage(typeof(BackupProgressCancelledPage));
    }

    /// <summary>
    /// Acts only on fail data of type BnRPopupFailInfo with FailedByCancelBackup; any other data is
    /// ignored.
    /// </summary>
    private void OnPopupBackupFailedEvent(object data)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup) {
            return;
        }

        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            if (data is BnRPopupFailInfo info)
            {
                if (info.type == BnRPopupFailInfo.PopupFailType.FailedByCancelBackup)
                {
                    NavigateToPage(typeof(BackupProgressCancelledPage));
                }

            }
        }));
    }

    /// <summary>
    /// Handles the service's popup lifecycle. StartAction replaces any open dialog with one for the
    /// popup type, EndAction closes it because the step was finished on the phone, and FailAction
    /// closes it and goes to the cancelled page.
    /// </summary>
    private void OnPopupEventArrived(BnRPopupInfo info)
    {
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup) {
            return;
        }
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
        {
            switch (info.action)
            {
                case BnRPopupInfo.PopupAction.StartAction:
                    {
                        // Any dialog still open is hidden first so _dialog tracks only one.
                        // Action1ButtonText is cleared so only the types that set it get a primary
                        // button text.
                        _dialog?.Hide();
                        CreateDialog(_xamlRoot, (DialogWidthSizeEnum)DialogWidth);
                        _dialog.Action1ButtonText = "";
                        switch (info.type)
                        {
                            // The missing size is turned into readable text for the message. After
                            // the dialog closes, the run is ended on this side and the user goes
                            // back to the backup and restore page.
                            case BnRPopupInfo.PopupType.PCMemoryFullType:
                                {
                                    var strReason = "MSG_BackupInsufficient2".GetLocalized() + " ";
                                    strReason += string.Format("MSG_BackupInsufficient3".GetLocalized(), SizeInBytesToHumanReadableConverter.Convert(info.lackSize));
                                    _dialog.Title = "MNU_BackupInsufficient".GetLocalized();
                                    _dialog.Content = strReason;
                                    _dialog.Action2ButtonText = "MNU_Confirm".GetLocalized();
                                    await _dialog.ShowAsync(null);
                                    ReleaseDialog();
                                    if (IsPopupForceHide)
                                    {
                                        return;
                                    }
                                    _itemService.SetCurrentBnRAction(-1);
                                    BackupContinue();
                                    NavigateToPage(typeof(SmartSwitchApp.Views.Device.BackupAndRestorePage));
                                }
                                break;
                            case BnRPopupInfo.PopupType.DeviceMemoryFullType:
                                {
                                    var defaultFolderPath = _etcService.GetDefaultFolder();
                                    // The alert starts from the current default folder so the user
                                    // can pick another one.
                                    SmartSwitchApp.Views.Backup.Dialogs.FullMemoryAlert popupContent = new SmartSwitchApp.Views.Backup.Dialogs.FullMemoryAlert(defaultFolderPath);

                                    _dialog.Title = "MNU_BackupInsufficient".GetLocalized();
                                    _dialog.Content = popupContent;
                                    _dialog.Action1ButtonText = "MNU_MusicStoreRetry".GetLocalized();
                                    _dialog.Action2ButtonText = "FUS_MNU_Cancel".GetLocalized();

                                    var action = await _dialog.ShowAsync(null);
                                    ReleaseDialog();

                                    if (IsPopupForceHide)
                                    {
                                        return;
                                    }

                                    // Retry stores the chosen folder, reloads preferences to read
                                    // back the resulting backup path, writes it to both the
                                    // selection data and the service, then starts the backup
                                    // again.
                                    if (action == OneUIContentDialogResult.Primary)
                                    {
                                        _etcService.SetDefaultFolder(popupContent.ViewModel.BackupFolderLocationLink);
                                        _preferenceService.LoadPreferenceSetting();
                                        var backupFolderPath = _preferenceService.GetBackupFolderPathChanged();
                                        var backupData = _itemService.GetSelectionData4Backup();
                                        backupData.BackupFolderPath = backupFolderPath;
                                        _bnrService.ChangeBackupFolderPath(backupFolderPath);
                                        this.StartBackup();
                                    }
                                    else
                                    {
                                        // Any other result ends the run like the PC memory case:
                                        // action cleared, service continued, back to the backup
                                        // and restore page.
                                        _itemService.SetCurrentBnRAction(-1);
                                        BackupContinue();
                                        NavigateToPage(typeof(SmartSwitchApp.Views.Device.BackupAndRestorePage));
                                    }

                                }
                                break;
                            // This dialog sets only a Cancel button and is closed by EndAction
                            // once the step is confirmed on the phone. A Secondary result, or a
                            // Close without IsConfirmPassWordOnMobile set, cancels the backup. The
                            // flag is reset afterwards for the next popup.
                            case BnRPopupInfo.PopupType.SecureFolderType:
                                {
                                    _dialog.Title = "MSG_SecureFolder_Allow1".GetLocalized();
                                    _dialog.Content = new SmartSwitchApp.Views.Backup.Dialogs.BackupAlertSetPassword("MSG_SecureFolder_Allow2".GetLocalized());
                                    _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
                                    var action = await _dialog.ShowAsync(null);
                                    ReleaseDialog();
                                    if (!IsPopupForceHide && (action == OneUIContentDialogResult.Secondary || (action == OneUIContentDialogResult.Close && !IsConfirmPassWordOnMobile)))
                                    {
                                        this.CancelBackup();
                                    }
                                    IsConfirmPassWordOnMobile = false;
                                    break;
                                }
                            // Same flow as the secure folder case, with password texts.
                            case BnRPopupInfo.PopupType.PasswordType:
                                {
                                    _dialog.Title = "MNU_Password".GetLocalized();
                                    _dialog.Content = new SmartSwitchApp.Views.Backup.Dialogs.BackupAlertSetPassword("MSG_Password1".GetLocalized());
                                    _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
                                    var action = await _dialog.ShowAsync(null);
                                    ReleaseDialog();
                                    if (!IsPopupForceHide && (action == OneUIContentDialogResult.Secondary || (action == OneUIContentDialogResult.Close && !IsConfirmPassWordOnMobile)))
                                    {
                                        this.CancelBackup();
                                    }
                                    IsConfirmPassWordOnMobile = false;
                                    break;
                                }
                        }
                    }
                    break;
                case BnRPopupInfo.PopupAction.EndAction:
                    // The flag is set before Hide so that, if the awaiting dialog returns a Close
                    // result, that close is not treated as a user cancel.
                    IsConfirmPassWordOnMobile = true;
                    _dialog?.Hide();
                    break;
                case BnRPopupInfo.PopupAction.FailAction:
                    _dialog?.Hide();
                    // After a disconnect the cancelled page is not shown.
                    if (IsPopupForceHide)
                    {
                        return;
                    }
                    NavigateToPage(typeof(BackupProgressCancelledPage));
                    break;
            }
        }));
    }

    /// <summary>
    /// Cancel stays disabled until the service reports that a backup action actually started.
    /// </summary>
    private void OnBnRStartEvent(int nBnRActionType)
    {
        if (nBnRActionType != (int)BnRActionType.Backup)
        {
            return;
        }

        this._uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            this.EnableCancel = true;
        }));
    }

    /// <summary>
    /// Frees each unmanaged block in AllocatedPtrs with Marshal.FreeHGlobal and then sets the list
    /// to null, so a second call frees nothing. It does nothing before StartBackup has stored
    /// selection data.
    /// </summary>
    private void ReleaseResources()
    {
        if (_backupData == null)
        {
            return;
        }
        foreach (var ptr in _backupData.AllocatedPtrs.OrEmptyIfNull())
        {
            Marshal.FreeHGlobal(ptr);
        }
        _backupData.AllocatedPtrs = null;

    }

    /// <summary>
    /// Marks dialogs as force-hidden before hiding the current one, so its awaiting continuation
    /// returns instead of acting on the result.
    /// </summary>
    private void OnDeviceDisconnectedEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            IsPopupForceHide = true;
            _dialog?.Hide();
        }));
    }

    /// <summary>
    /// Pauses the service while a confirmation dialog is open; RestartBnRService resumes it.
    /// </summary>
    public void HoldBnRService()
    {
        _bnrService.HoldBnRService();
    }

    public void RestartBnRService()
    {
        _bnrService.RestartBnRService();
    }

    /// <summary>
    /// Pauses the service while asking the user. Yes cancels the backup, and any other result
    /// resumes the service. After a disconnect, neither happens.
    /// </summary>
    public async Task ClickBackupCancelConfirmPopup()
    {
        HoldBnRService();
        CreateDialog(_xamlRoot, (DialogWidthSizeEnum)DialogWidth);
        _dialog.Title = "MNU_CancelBackup".GetLocalized();
        _dialog.Content = "MSG_BackupCancelWarning".GetLocalized();
        _dialog.Action1ButtonText = "MNU_Yes".GetLocalized();
        _dialog.Action2ButtonText = "FUS_MNU_No".GetLocalized();
        var action = await _dialog.ShowAsync(null);
        ReleaseDialog();
        if (IsPopupForceHide)
        {
            return;
        }
        if (action == OneUIContentDialogResult.Primary)
        {
            CancelBackup();
        }
        else
        {
            RestartBnRService();
        }
    }

    public string BackupInProgressPageTitle
    {
        get => this._backupInProgressPageTitle;
        private set => this.SetProperty<string>(ref this._backupInProgressPageTitle, value, "BackupInProgressPageTitle");
    }

    public string BackupInProgressPageDescription
    {
        get => this._backupInProgressPageDescription;
        private set => this.SetProperty<string>(ref this._backupInProgressPageDescription, value, "BackupInProgressPageDescription");
    }

    public string BackupPercentage
    {
        get => this._backupPercentage;
        set => this.SetProperty<string>(ref this._backupPercentage, value, "BackupPercentage");
    }

    public string BackupTimeRemainig
    {
        get => this._backupTimeRemainig;
        set => this.SetProperty<string>(ref this._backupTimeRemainig, value, "BackupTimeRemainig");
    }

    public string BackupStep
    {
        get => this._backupStep;
        set => this.SetProperty<string>(ref this._backupStep, value, "BackupStep");
    }

    /// <summary>
    /// Set once by the first progress event and made false again only by Initialize.
    /// </summary>
    public bool BackupInitialized { get; set; } = false;
    public bool EnableCancel { get => _isEnableCancel; set => SetProperty(ref _isEnableCancel, value); }
    public bool IsAppChatDataNotice { get => _IsAppChatDataNotice; set => SetProperty(ref _IsAppChatDataNotice, value); }
    /// <summary>
    /// Set by a device disconnect and cleared by StartBackup; every dialog continuation checks it
    /// after its await.
    /// </summary>
    public bool IsPopupForceHide { get; set; } = false;

    public ObservableCollection<ChatAppInfo> AppsTranfserAuto
    { get => _appsTranfserAuto; set => SetProperty(ref _appsTranfserAuto, value); }
    public ObservableCollection<ChatAppInfo> AppsBackupManual
    { get => _appsBackupManual; set => SetProperty(ref _appsBackupManual, value); }

    /// <summary>
    /// Set by EndAction and reset after each password or secure folder dialog closes.
    /// </summary>
    private bool IsConfirmPassWordOnMobile { get; set; } = false;
}
