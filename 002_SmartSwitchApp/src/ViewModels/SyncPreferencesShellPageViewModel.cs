/*
 * Backs the sync preferences shell page, which switches between the contact, calendar and task
 * preference pages and holds the per-item status shown to the user. Status is read from the
 * Outlook sync service into three SyncItemUIInfo properties. Service and device events update the
 * selection flags, the loading panel and open dialogs on the UI thread. Tab changes go through
 * SelectedSyncIndex, which refuses to leave a tab whose folder view reports no target folder;
 * otherwise it records the item type in the service and navigates the shared frame. Sibling view
 * models are resolved from the app scope and called by reflection, and every popup uses the base
 * class's one dialog slot, created and released around each show.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.ViewModels.Sync;
using SmartSwitchApp.Views.Sync;
using SmartSwitchApp.Views.Sync.Dialogs;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace SmartSwitchApp.ViewModels;

public class SyncPreferencesShellPageViewModel : ScopedViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IDeviceManager _deviceManager;
    private readonly IEtcService _etcService;

    private readonly IOutlookSyncService _outlookSyncService;
    private readonly IUIThreadService _uiThreadService;

    // SyncItemUIInfo
    private SyncItemUIInfo _contactStatus;
    /// <summary>
    /// Selection flags for the three items. The service event handlers set them from each item's
    /// enabled flag; they are separate from the status objects below.
    /// </summary>
    private bool _contactSyncSelected;
    private SyncItemUIInfo _calendarStatus;
    private bool _calendarSyncSelected;
    private SyncItemUIInfo _taskStatus;
    private bool _taskSyncSelected;
    /// <summary>
    /// Starts true and is overwritten from IsSupportTask when the first preference page is shown.
    /// </summary>
    private bool _enableTask = true;
    /// <summary>
    /// Shown when an item is enabled while its Outlook folder list is still empty. Either service
    /// event handler turns it off again.
    /// </summary>
    private bool _enableLoadingPanel;
    /// <summary>
    /// Initial tab index. GetFirstDisplayPreferencePage replaces it with the service's current item
    /// type, and that change is asynchronous.
    /// </summary>
    private int _selectedSyncIndex = 3;
    /// <summary>
    /// -1 means no tab has been committed yet, so IsNoSelectedFolderStatus skips the folder check
    /// on the first change.
    /// </summary>
    private int _prevSelectedSyncIndex = -1;

    public SyncItemUIInfo ContactStatus
    {
        get => _contactStatus;
        set => SetProperty(ref _contactStatus, value);
    }

    public bool ContactSyncSelected
    {
        get => _contactSyncSelected;
        set => SetProperty(ref _contactSyncSelected, value);
    }

    public SyncItemUIInfo CalendarStatus
    {
        get => _calendarStatus;
        set => SetProperty(ref _calendarStatus, value);
    }

    public bool CalendarSyncSelected
    {
        get => _calendarSyncSelected;
        set => SetProperty(ref _calendarSyncSelected, value);
    }

    public SyncItemUIInfo TaskStatus
    {
        get => _taskStatus;
        set => SetProperty(ref _taskStatus, value);
    }

    public bool TaskSyncSelected
    {
        get => _taskSyncSelected;
        set => SetProperty(ref _taskSyncSelected, value);
    }

    public bool EnableLoadingPanel
    {
        get => _enableLoadingPanel;
        set => SetProperty(ref _enableLoadingPanel, value);
    }

    public bool EnableTask
    {
        get => _enableTask;
        set => SetProperty(ref _enableTask, value);
    }

    public int SelectedSyncIndex
    {
        get => _selectedSyncIndex;
        set
        {
            // The setter returns at once and its work runs on a pool thread. The field changes
            // only later on the UI thread, so reading the property right after assigning it can
            // still give the old index.
            _ = Task.Run(() =>
            {
                // Assigning the index that is already stored does nothing.
                if (_selectedSyncIndex == value)
                    return;
                // Leaving a tab whose select-folder view reports no target folder is refused. The
                // field stays unchanged and PropertyChanged is raised, so the bound control reads
                // the old index back and snaps to it.
                if (IsNoSelectedFolderStatus(_prevSelectedSyncIndex))
                {
                    _uiThreadService.UpdateUIThread(() =>
                    {
                        Task.Delay(50);
                        OnPropertyChanged(nameof(SelectedSyncIndex));
                    });
                    return;
                }

                // The index is cast straight to the enum, so the tab order must match the
                // SyncItemType values. A value other than Contact, Calendar or Task changes the
                // service's item type but navigates nowhere.
                SyncItemType type = (SyncItemType)value;
                _outlookSyncService.SetCurrentSyncItemType(type);
                NavigateToSyncPreferencePage(type);

                // The new index and the previous index are committed together on the UI thread,
                // after navigation has been requested.
                _uiThreadService.UpdateUIThread(() =>
                {
                    Task.Delay(50);
                    SetProperty(ref _selectedSyncIndex, value);

                    _prevSelectedSyncIndex = value;
                });
            });
        }
    }

    public SyncPreferencesShellPageViewModel(INavigationService navigationService,
                                             IDeviceManager deviceManager,
                                             IEtcService etcService,
                                             IOutlookSyncService syncService,
                                             IUIThreadService uiThreadService)
    {
        _navigationService = navigationService;
        _deviceManager = deviceManager;
        _etcService = etcService;

        _outlookSyncService = syncService;
        _uiThreadService = uiThreadService;

        InitializeBase();
    }

    #region Event
    protected override void Initialize()
    {
        // Loading the status is queued to the UI thread before the event handlers are attached.
        GetCurrentSyncUIStatusFromSyncService();
        //ªÛ≈¬ ∫Ø∞Ê Event
        _outlookSyncService.OnSyncSettingUpdateEvent += OnSyncSettingUpdateEvent;
        //Folder ∏Ò∑œ Reload Í¥ÄÎ†® Event
        _outlookSyncService.OnOutlookFolderReLoadedEvent += OnOutlookFolderReLoadedEvent;

        // On device disconnect, any dialog that is open is hidden.
        _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;

    }

    /// <summary>
    /// Detaches the same three handlers that Initialize attached. A handler left attached would
    /// keep changing this view model whenever the services raise events.
    /// </summary>
    protected override void Uninitialize()
    {
        //ªÛ≈¬ ∫Ø∞Ê Event
        _outlookSyncService.OnSyncSettingUpdateEvent -= OnSyncSettingUpdateEvent;
        //Folder ∏Ò∑œ Reload Í¥ÄÎ†® Event
        _outlookSyncService.OnOutlookFolderReLoadedEvent -= OnOutlookFolderReLoadedEvent;

        _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
    }

    #endregion

    #region Methods
    public void ChangeFrame(Frame frame)
    {
        _navigationService.ChangeFrame(frame);
    }

    public void NavigateToPage(Type page, object? parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    public bool IsNetWorkConnectionCheck()
    {
        return _etcService.IsNetWorkConnectionCheck();
    }

    /// <summary>
    /// Waits one second on the UI thread, then copies each item's enabled flag into its selection
    /// property. This can turn a selection on or off. It then hides the loading panel.
    /// </summary>
    private void OnSyncSettingUpdateEvent(SyncServiceUIStatus status)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            await Task.Delay(1000);

            ContactSyncSelected = status.contactItemInfo._bEnabled;
            CalendarSyncSelected = status.calendarItemInfo._bEnabled;
            TaskSyncSelected = status.taskItemInfo._bEnabled;

            EnableLoadingPanel = false;
        });
    }

    /// <summary>
    /// Unlike the settings update, this only turns selections on. If the reloaded status enables
    /// contacts while ContactSyncSelected is false, the flag becomes true, but a flag that is
    /// already true is never cleared here. The loading panel is hidden afterwards.
    /// </summary>
    private void OnOutlookFolderReLoadedEvent(SyncServiceUIStatus status, bool isRefresh)
    {
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            await Task.Delay(1000);

            if (status.contactItemInfo._bEnabled && !ContactSyncSelected)
                ContactSyncSelected = status.contactItemInfo._bEnabled;

            if (status.calendarItemInfo._bEnabled && !CalendarSyncSelected)
                CalendarSyncSelected = status.calendarItemInfo._bEnabled;

            if (status.taskItemInfo._bEnabled && !TaskSyncSelected)
                TaskSyncSelected = status.taskItemInfo._bEnabled;

            EnableLoadingPanel = false;
        });
    }

    public void UpdateViewModelState(SyncItemType c, bool state)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            Type type = null;
            // Maps the item type to its registered view model type, then resolves an instance from
            // the app scope's service provider.
            type = Dictionaries.SyncItemTypesToViewModelDictionary[c];
            var viewModel = App.Current.Scope.ServiceProvider.GetService(type) as ViewModelBase;
            if (viewModel != null)
            {
                // ChangeEnableState is found and called by reflection. If the view model or the
                // method is missing, nothing else happens, and the loading panel is not touched
                // either.
                var method = type.GetMethod("ChangeEnableState");
                if (method != null)
                {
                    // Enabling an item whose Outlook folder list is empty shows the loading panel
                    // until a service event clears it. For example, enabling Calendar while
                    // CalendarStatus.arrOutlookFolders.Count is 0 sets EnableLoadingPanel to true;
                    // turning an item off never shows the panel.
                    if (state)
                    {
                        int folderCount = 0;
                        switch (c)
                        {
                            case SyncItemType.Contact:
                                folderCount = ContactStatus.arrOutlookFolders.Count;
                                break;
                            case SyncItemType.Calendar:
                                folderCount = CalendarStatus.arrOutlookFolders.Count;
                                break;
                            case SyncItemType.Task:
                                folderCount = TaskStatus.arrOutlookFolders.Count;
                                break;
                            default:
                                break;
                        }
                        if (folderCount == 0)
                            EnableLoadingPanel = true;
                    }

                    // The current status object for the item is passed as it stands. An item type
                    // outside the three handled ones passes a new, empty SyncItemUIInfo.
                    SyncItemUIInfo itemInfo = new SyncItemUIInfo();
                    switch (c)
                    {
                        case SyncItemType.Contact:
                            itemInfo = ContactStatus;
                            break;
                        case SyncItemType.Calendar:
                            itemInfo = CalendarStatus;
                            break;
                        case SyncItemType.Task:
                            itemInfo = TaskStatus;
                            break;
                        default:
                            break;
                    }
                    method.Invoke(viewModel, new object[] { itemInfo });
                }
            }
        });
    }

    public void GetCurrentSyncUIStatusFromSyncService()
    {
        // Takes one status snapshot from the service and wraps each item's info in a new
        // SyncItemUIInfo. All three properties are replaced on the UI thread.
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            SyncServiceUIStatus status = _outlookSyncService.GetCurrentUIStatus();
            ContactStatus = new SyncItemUIInfo(status.contactItemInfo);
            CalendarStatus = new SyncItemUIInfo(status.calendarItemInfo);
            TaskStatus = new SyncItemUIInfo(status.taskItemInfo);
        });
    }

    public SyncItemUIInfo GetCurrentUIStatus(SyncItemType type)
    {
        // Returns null for any item type other than Contact, Calendar or Task.
        switch (type)
        {
            case SyncItemType.Contact:
                return ContactStatus;
            case SyncItemType.Calendar:
                return CalendarStatus;
            case SyncItemType.Task:
                return TaskStatus;
            default:
                break;
        }
        return null;
    }

    public void SetCurrentUIStatus(SyncItemType type, SyncItemUIInfo status)
    {
        // Item types other than the three handled ones are ignored.
        switch (type)
        {
            case SyncItemType.Contact:
                ContactStatus = status;
                break;
            case SyncItemType.Calendar:
                CalendarStatus = status;
                break;
            case SyncItemType.Task:
                TaskStatus = status;
                break;
            default:
                break;
        }
    }

    public bool SaveCurrentSyncUISetting()
    {
        // When no item is enabled, an alert is shown and the method returns false. The alert call
        // blocks until the user dismisses it.
        if (!ContactStatus.bEnabled && !CalendarStatus.bEnabled && !TaskStatus.bEnabled)
        {
            ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized());
            return false;
        }
        // Settings are saved before the target-folder check. A false return from that check
        // therefore still leaves the settings saved.
        _outlookSyncService.SaveUISettings();
        if (ShowNoSelectedTargetFolder())
            return false;

        return true;
    }

    public LastestSyncStatus GetLastSyncStatus()
    {
        return _outlookSyncService.GetLastestSyncStatus();
    }

    public void ResetSyncHistory(string selectionFilter)
    {
        _outlookSyncService.ResetSyncHistory(selectionFilter);
    }

    public void GetFirstDisplayPreferencePage()
    {
        // The task tab is enabled only when the service supports tasks. Navigation is also called
        // directly, because the setter works asynchronously and does nothing when the stored index
        // already equals the type.
        EnableTask = _outlookSyncService.IsSupportTask();
        SyncItemType type = _outlookSyncService.GetCurrentSyncItemType();
        SelectedSyncIndex = (int)type;
        NavigateToSyncPreferencePage(type);
    }

    public void NavigateToSyncPreferencePage(SyncItemType type)
    {
        // Item types other than the three handled ones leave the frame on its current page.
        switch (type)
        {
            case SyncItemType.Contact:
                _navigationService.NavigateToType(typeof(SyncPreferencesContactsPage));
                break;
            case SyncItemType.Calendar:
                _navigationService.NavigateToType(typeof(SyncPreferencesCalendarPage));
                break;
            case SyncItemType.Task:
                _navigationService.NavigateToType(typeof(SyncPreferencesTodoPage));
                break;
            default:
                break;
        }
    }

    public async Task ShowSyncInitLogPopup()
    {

        //ÏÉâÏù∏(Ïó∞ÎùΩÏ≤ò/ÏùºÏ†ï/Ìï†Ïùº ÌîåÎûòÍ∑∏& Ïó∞ÎùΩÏ≤ò/ÏùºÏ†ï/Ìï†Ïùº ÎèôÍ∏∞Ìôî ÌûàÏä§ÌÜ†Î¶¨)
        LastestSyncStatus status = GetLastSyncStatus();

        // The dialog content is filled with the last sync status, and its checkbox state is set
        // from it before the dialog is shown.
        SyncInitLogDialog contentPage = new SyncInitLogDialog();
        contentPage.ViewModel.SetLastestSyncStatus(status);
        contentPage.UpdateStatusSelected();
        // This handler enables the reset button as checkboxes change. It is removed again at the
        // end, whatever the dialog result.
        contentPage.OnCheckBoxChecked += OnSyncInitLogPopupChecked;

        CreateDialog(_xamlRoot);
        //Ïû¨ÏÑ§Ï†ï
        _dialog.Title = string.Format("MNU_SyncReset2".GetLocalized(), "MNU_Outlook".GetLocalized());
        _dialog.Content = contentPage;
        _dialog.Action1ButtonText = "MSG_PIMSSyncInitial".GetLocalized();
        _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
        // The primary reset button starts disabled and is enabled only through
        // OnSyncInitLogPopupChecked.
        _dialog.EnableDialogButtonAsync(Samsung.OneUI.WinUI.Controls.DialogButton.Primary, false);

        Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult dlgResult = await _dialog.ShowAsync();
        ReleaseDialog();
        if (dlgResult == Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Primary)
        {
            // Builds a semicolon-terminated list of the chosen items. For example, checking
            // contacts and tasks gives "Contact;Task;", and checking nothing gives an empty
            // string.
            string selectionFilter = "";
            if (contentPage.ViewModel.ContactSelected) selectionFilter += "Contact;";
            if (contentPage.ViewModel.CalendarSelected) selectionFilter += "Calendar;";
            if (contentPage.ViewModel.TaskSelected) selectionFilter += "Task;";

            ResetSyncHistory(selectionFilter);
        }
        contentPage.OnCheckBoxChecked -= OnSyncInitLogPopupChecked;
    }

    private void OnSyncInitLogPopupChecked(bool isChecked)
    {
        // Null-conditional, because the dialog slot may already have been released.
        _dialog?.EnableDialogButtonAsync(Samsung.OneUI.WinUI.Controls.DialogButton.Primary, isChecked);
    }

    public async Task ShowSyncGuidePopup()
    {
        // The current culture name, such as en-US, becomes the lang query value of the guide page;
        // index is fixed at 2.
        string language = CultureInfo.CurrentCulture.Name;
        string strURL = "https://guide.example/sync/outlook/?lang=" + language + "&index=2";

        CreateDialog(_xamlRoot);
        _dialog.Title = "MNU_SyncHelpGuide".GetLocalized();
        _dialog.Content = new SyncGuideDialog(strURL);
        _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
        await _dialog.ShowAsync();

        // The dialog slot is released after the single confirm button closes the dialog.
        ReleaseDialog();
    }

    private void OnDeviceDisconnectedEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Null-conditional, so a disconnect with no dialog open does nothing.
            _dialog?.Hide();
        });
    }

    #region Alert, Notice popup
    /// <summary>
    /// Ï∑®ÏÜå Î∞è Ï¢ÖÎ£åÎùºÍ≥† ÌåùÏóÖÏóêÏÑú ÎèôÍ∏∞ÌôîÏÉÅÌÉúÏ†ÅÏö© ÌÅ¥Î¶≠ Ïãú Ïó∞ÎùΩÏ≤ò/ÏùºÏ†ï/Ìï†ÏùºÌÉ≠ÏùÑ ÏÑ†ÌÉù ÌïòÏßÄ ÏïäÍ≥†
    /// Ïó∞ÎùΩÏ≤ò/ÏùºÏ†ï/Ìï†ÏùºÌÉ≠ÏóêÏÑú ÌÉÄÍ≤ü Ìè¥ÎçîÎ•º ÏÑ†ÌÉùÌïòÏßÄ ÏïäÏïò ÏùÑ Í≤ΩÏö∞ ÎùºÍ≥† ÌåùÏóÖÏùÑ Ï∂úÎ†•Ìï©ÎãàÎã§.
    /// </summary>
    private bool ShowNoSelectedTargetFolder()
    {
        // Reads fresh status from the service rather than this view model's properties. It checks
        // contacts, then calendar, then tasks, and stops at the first enabled item whose target
        // folder path is null or empty. It then shows one alert naming that item and returns true.
        SyncServiceUIStatus currUIStatus = _outlookSyncService.GetCurrentUIStatus();
        if (currUIStatus.contactItemInfo._bEnabled)
        {
            if (currUIStatus.contactItemInfo._targetFolder.strFolderPath == null ||
                currUIStatus.contactItemInfo._targetFolder.strFolderPath.Length == 0)
            {
                ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_Contact".GetLocalized() + ")");
                return true;
            }
        }

        if (currUIStatus.calendarItemInfo._bEnabled)
        {
            if (currUIStatus.calendarItemInfo._targetFolder.strFolderPath == null ||
                currUIStatus.calendarItemInfo._targetFolder.strFolderPath.Length == 0)
            {
                ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_Schedule1".GetLocalized() + ")");
                return true;
            }
        }

        if (currUIStatus.taskItemInfo._bEnabled)
        {
            if (currUIStatus.taskItemInfo._targetFolder.strFolderPath == null ||
                currUIStatus.taskItemInfo._targetFolder.strFolderPath.Length == 0)
            {
                ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_TodoString".GetLocalized() + ")");
                return true;
            }
        }
        return false;
    }

    private int ShowAlertNoticePopup(string noticeText)
    {
        // Returns the ContentDialogResult cast to int: Primary when the user confirmed, otherwise
        // None.
        return (int)ShowNoticePopup("MNU_Alert1".GetLocalized(), noticeText, "MNU_Confirm".GetLocalized());
    }

    private ContentDialogResult ShowNoticePopup(string Title, string noticeText, string primaryButtonText)
    {
        ContentDialogResult retDlgResult = ContentDialogResult.None;
        // The dialog is posted to the UI thread, and the calling thread blocks on this event until
        // the dialog has closed and been released. This lets the result be returned synchronously.
        using (AutoResetEvent popupWaitEvent = new AutoResetEvent(false))
        {
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                CreateDialog(_xamlRoot);
                _dialog.Title = Title;
                _dialog.Content = noticeText;
                _dialog.Action1ButtonText = primaryButtonText;
                Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult dlgResult = await _dialog.ShowAsync();
                ReleaseDialog();
                if (dlgResult == Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Primary)
                {
                    retDlgResult = ContentDialogResult.Primary;
                }
                // Set only after ReleaseDialog, so the dialog slot is free again before the caller
                // continues.
                popupWaitEvent.Set();
            });

            popupWaitEvent.WaitOne();
        }
        return retDlgResult;
    }

    #endregion

    #region Checking Selected Folder

    private bool IsNoSelectedFolderStatus(int type)
    {
        // -1 is the initial previous index and means there is no tab to check.
        if (type == -1)
            return false;
        bool ret = false;
        // Resolves the select-folder view model from the app scope. If it cannot be resolved, the
        // result stays false.
        object viewmodel = App.Current.Scope.ServiceProvider.GetService(typeof(SyncPreferencesSelectFolderViewModel));
        var viewModel = viewmodel as ViewModelBase;
        if (viewModel != null)
        {
            // ShowNoUISelectedTargetFolder is found by reflection and called with the int
            // converted back to SyncItemType. Its bool result is returned, or false if the method
            // is not found.
            var method = typeof(SyncPreferencesSelectFolderViewModel).GetMethod("ShowNoUISelectedTargetFolder");
            if (method != null)
            {
                object r = method.Invoke(viewModel, new object[] { (Core.Models.OutlookSync.SyncItemType)type });
                ret = (bool)r;
            }
        }
        return ret;
    }
    #endregion

    #endregion
}
