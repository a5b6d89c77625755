/*
 * Backs the task (to-do) page of the Outlook sync preferences. It holds a SyncItemUIInfo Status,
 * fetched from and written back to the shell view model by reflection, and derives the
 * folder-summary text, target-folder text and enable flags from it. Service events (settings
 * saved, settings updated, folders reloaded, folder list fetched) read or change Status. Most of
 * this work is posted through the UI thread service. Initialize/Uninitialize and
 * RegisterHandlers/UnregisterHandlers add and remove event subscriptions in matching pairs, so a
 * handler added in one must be removed in its partner.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Sync;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using System.Reflection;

namespace SmartSwitchApp.ViewModels.Sync;

public class SyncPreferencesTodoViewModel : ScopedViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IOutlookSyncService _outlookSyncService;
    private readonly IUIThreadService _uiThreadService;

    private SyncItemUIInfo _status;
    private string _numFolderText;
    private bool _isEnable;
    private bool _isSelectedAll = true;
    private bool _targetFolderEnabled;
    private string _targetFolderText;
    private string _todoSyncToFolder;

    public SyncPreferencesTodoViewModel(
        INavigationService navigationService,
        IOutlookSyncService outlookSyncService,
        IUIThreadService uiThreadService)
    {
        _navigationService = navigationService;
        _outlookSyncService = outlookSyncService;
        _uiThreadService = uiThreadService;

        InitializeBase();
    }

    protected override void Initialize()
    {
        NumFolderText = "MSG_CheckSelectSyncFolder".GetLocalized();

        // Unlike NumFolderText, this holds a resource key rather than localized text. Only the
        // exact culture name ko-KR selects the variant key.
        TodoSyncToFolder = "MSG_SyncToFolder";
        if (CultureInfo.CurrentCulture.Name == "ko-KR")
        {
            TodoSyncToFolder = "MSG_SyncToFolder_1";
        }

        // On save, OnClickOKButton converts Status and sends it to the service, so Status must
        // have been loaded by then.
        _outlookSyncService.OnSaveSettingEvent += OnClickOKButton;

        _outlookSyncService.OnSyncSettingUpdateEvent += OnSyncSettingUpdateEvent;
        _outlookSyncService.OnOutlookFolderReLoadedEvent += OnOutlookFolderReLoadedEvent;
    }

    protected override void Uninitialize()
    {
        _outlookSyncService.OnSaveSettingEvent -= OnClickOKButton;

        _outlookSyncService.OnSyncSettingUpdateEvent -= OnSyncSettingUpdateEvent;
        _outlookSyncService.OnOutlookFolderReLoadedEvent -= OnOutlookFolderReLoadedEvent;

        base.Uninitialize();
    }

    #region INavigationAware //needs navigation service

    public void NavigateToPage(Type page, object parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    #endregion

    public void GetOutlookFolderItemList()
    {
        _outlookSyncService.GetOutlookFolderItemList(SyncItemType.Task);
    }

    public void UpdateText()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Example cases: when Status is null or nothing is selected, a select-folder prompt is
            // shown. With one folder selected and not all checked, that folder's name is shown.
            // With three selected and not all checked, the first name is shown with the count 2.
            // When bAllChecked is true and folders are selected, NumFolderText keeps its previous
            // value.
            if (Status == null || Status.arrSelectedFolders.Count == 0)
            {
                NumFolderText = "MNU_SelectFolder".GetLocalized();
                return;
            }
            if (!Status.bAllChecked && Status.arrSelectedFolders.Count == 1)
            {
                NumFolderText = Status.arrSelectedFolders.First().strFolderName;
                return;
            }
            if (!Status.bAllChecked)
            {
                NumFolderText = string.Format("MSG_UserSelectFolder2".GetLocalized(),Status.arrSelectedFolders.First().strFolderName, Status.arrSelectedFolders.Count - 1);
            }
        });
    }

    protected override void RegisterHandlers()
    {
        _outlookSyncService.OnGetOutlookFolderItemListEvent += OnGetOutlookFolderItemListEvent;
    }

    protected override void UnregisterHandlers()
    {
        _outlookSyncService.OnGetOutlookFolderItemListEvent -= OnGetOutlookFolderItemListEvent;
    }

    private void OnGetOutlookFolderItemListEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // The payload is typed as object; anything other than an
            // ObservableCollection<OutlookFolderInfo> is ignored. Status must already be set.
            var folderList = obj as ObservableCollection<OutlookFolderInfo>;
            if (folderList != null)
                Status.arrOutlookFolders = folderList;
        });
    }

    public void GetCurrentSyncUIStatusFromSyncPrefShell()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // The shell is resolved from the app scope's service provider, and GetCurrentUIStatus
            // is called by name with SyncItemType.Task. If the shell can't be resolved or the
            // method isn't found, nothing changes.
            var shellType = typeof(SyncPreferencesShellPageViewModel);
            var shell = App.Current.Scope.ServiceProvider.GetService(shellType) as ViewModelBase;
            if (shell != null)
            {
                var getCurrentUIStatusMethod = shellType.GetMethod("GetCurrentUIStatus");
                if (getCurrentUIStatusMethod != null)
                {
                    Status = (SyncItemUIInfo)getCurrentUIStatusMethod.Invoke(shell, new object[] { SyncItemType.Task });
                    IsEnable = Status.bEnabled;
                    // IsEnable is set before this so that a disabled item forces IsSelectedAll to
                    // false whatever bAllChecked says. Example: bEnabled false and bAllChecked
                    // true gives IsSelectedAll true, then false, so IsSelectTodoFolder stays
                    // false.
                    if (IsSelectedAll != Status.bAllChecked) IsSelectedAll = Status.bAllChecked;
                    if (!IsEnable) IsSelectedAll = false;
                    UpdateTargetFolderText();
                    UpdateText();
                }
            }
        });
    }

    public void SetCurrentSyncUIStatusToSyncPrefShell()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            var shellType = typeof(SyncPreferencesShellPageViewModel);
            var shell = App.Current.Scope.ServiceProvider.GetService(shellType) as ViewModelBase;
            if (shell != null)
            {
                var setCurrentUIStatusMethod = shellType.GetMethod("SetCurrentUIStatus");
                if (setCurrentUIStatusMethod != null)
                {
                    // Passes the current Status object itself back to the shell's
                    // SetCurrentUIStatus for the task entry.
                    setCurrentUIStatusMethod.Invoke(shell, new object[] { SyncItemType.Task, Status });
                }
            }
        });
    }

    public void ChangeEnableState(SyncItemUIInfo status)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // The call is ignored until a Status has been loaded. The check is on the current
            // Status, not on the incoming argument.
            if (!Object.Equals(this.Status, null))
            {
                Status = status;
                IsEnable = this.Status.bEnabled;

                if (!IsEnable) IsSelectedAll = false;
                else IsSelectedAll = this.Status.bAllChecked;

                // When the new status has no Outlook folders, task folders are reloaded with a
                // fresh item info marked enabled and all checked. Otherwise the selection defaults
                // and texts are recomputed from the folders already present.
                if (status.arrOutlookFolders.Count == 0)
                {
                    var contactStatus = new SyncServiceItemInfo();
                    contactStatus._bEnabled = true;
                    contactStatus._bAllChecked = true;
                    _outlookSyncService.ReloadOutlookFolder(SyncItemType.Task, contactStatus, false);
                }
                else
                {
                    UpdateSelectedFolderInfo();
                }
            }
        });
    }

    private void OnClickOKButton()
    {
        _outlookSyncService.UpdateSyncUISetting(SyncItemType.Task, Status.ConvertSyncItemUIInfo2SyncServiceItemInfo());
    }

    private void UpdateTargetFolderText()
    {
        // Reset to true on each call; it becomes false only when no target folder name is set
        // while sync is enabled.
        TargetFolderEnabled = true;
        var folderName = Status._targetFolder.strFolderName;
        var folderPath = Status._targetFolder.strFolderPath;

        if (folderName == null || folderName.Length == 0)
        {
            TargetFolderText = "MSG_CheckSelectSyncFolder".GetLocalized();
            if (Status.bEnabled) TargetFolderEnabled = false;

            return;
        }
        // Example: the path \\Mailbox\Tasks loses its double backslash and becomes Mailbox >
        // Tasks, so the text reads "Tasks (Mailbox > Tasks)". A double backslash is removed
        // wherever it appears, not only at the start.
        folderPath = folderPath.Replace("\\\\", "");
        folderPath = folderPath.Replace("\\", " > ");

        var text = "";
        text = folderName + " (" + folderPath + ")";

        if (TargetFolderText != text) TargetFolderText = text;
    }

    private void OnSyncSettingUpdateEvent(SyncServiceUIStatus status)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Updates for a disabled task item are dropped, leaving Status untouched.
            if (status.taskItemInfo._bEnabled)
            {
                Status.UpdateInfoFromSyncServiceItemInfo(status.taskItemInfo);
                UpdateSelectedFolderInfo();
            }
        });
    }

    private void OnOutlookFolderReLoadedEvent(SyncServiceUIStatus status, bool isRefresh)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if (status.taskItemInfo._bEnabled)
            {
                // A refresh replaces only the two folder lists; otherwise every field is copied
                // from the service info. Here, unlike the other paths, IsSelectedAll follows
                // bAllChecked without checking IsEnable.
                if (isRefresh)
                {
                    Status.arrOutlookFolders = status.taskItemInfo._arrOutlookFolders;
                    Status.arrSelectedFolders = status.taskItemInfo._arrSelectedFolders;
                }
                else
                {
                    Status.UpdateInfoFromSyncServiceItemInfo(status.taskItemInfo);
                }
                IsSelectedAll = Status.bAllChecked;
                UpdateSelectedFolderInfo();
            }
        });
    }

    public void UpdateSelectedFolderInfo()
    {
        var status = Status;

        // When the item is enabled with nothing selected but folders exist, the whole folder list
        // becomes the selection (the same collection is assigned). The first folder also becomes
        // the target if no target path is set. Example: 4 folders and 0 selected gives 4 selected,
        // with the first as target.
        if (status.bEnabled && (status.arrSelectedFolders.Count == 0) && (status.arrOutlookFolders.Count > 0))
        {
            status.arrSelectedFolders = status.arrOutlookFolders;
            if (status._targetFolder.strFolderPath == null || status._targetFolder.strFolderPath.Length == 0)
            {
                status._targetFolder = status.arrSelectedFolders[0];
            }
        }
        // UpdateText posts its work through the UI thread service, while UpdateTargetFolderText
        // runs at once on the calling thread.
        UpdateText();
        UpdateTargetFolderText();
    }

    public SyncItemUIInfo Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    public string NumFolderText
    {
        get => _numFolderText;
        set => SetProperty(ref _numFolderText, value);
    }

    public bool IsEnable
    {
        get => _isEnable;
        set
        {
            // Notification for the derived IsSelectTodoFolder is raised only when the value
            // actually changed; IsSelectedAll does the same.
            if (SetProperty(ref _isEnable, value))
                OnPropertyChanged(nameof(IsSelectTodoFolder));
        }

    }

    public bool IsSelectedAll
    {
        get => _isSelectedAll;
        set
        {
            if (SetProperty(ref _isSelectedAll, value))
                OnPropertyChanged(nameof(IsSelectTodoFolder));
        }
    }

    public bool IsSelectTodoFolder
    {

        get
        {
            // True only when sync is enabled and not all folders are selected, meaning individual
            // folders must be picked.
            return !IsSelectedAll && IsEnable;
        }
    }

    public bool TargetFolderEnabled
    {
        get => _targetFolderEnabled;
        set => SetProperty(ref _targetFolderEnabled, value);
    }

    public string TargetFolderText
    {
        get => _targetFolderText;
        set => SetProperty(ref _targetFolderText, value);
    }

    public string TodoSyncToFolder
    {
        get => _todoSyncToFolder;
        set => SetProperty(ref _todoSyncToFolder, value);
    }
}
