/*
 * Holds the calendar part of the Outlook sync preferences and keeps its bound properties in step
 * with a shared SyncItemUIInfo status. The status is read from and written back to
 * SyncPreferencesShellPageViewModel, which is resolved from the app's scoped service provider and
 * called by reflection. Folder lists and settings arrive through Outlook sync service events.
 * Those events are subscribed in Initialize and RegisterHandlers, and removed in the matching
 * Uninitialize and UnregisterHandlers. Most updates are queued onto the UI thread through
 * UpdateUIThreadAsync, so they run after the calling method has returned.
 */
using System;
using System.Reflection;
using Microsoft.UI.Dispatching;
using System.Linq;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.ViewModels.Sync
{
    public class SyncPreferencesCalendarViewModel : ScopedViewModel
    {
        public SyncItemUIInfo Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        private SyncItemUIInfo _status;

        public bool IsEnable
        {
            get => _isEnable;
            // IsSelectCalendarFolder depends on this value, so a real change also raises a change
            // notification for it.
            set { if (SetProperty(ref _isEnable, value)) { OnPropertyChanged("IsSelectCalendarFolder"); } }
        }

        private bool _isEnable;

        public string NumFolderText
        {
            get => _numFolderText;
            set => SetProperty(ref _numFolderText, value);
        }

        private string _numFolderText;

        public bool IsSelectedAll
        {
            get => _isSelectedAll;
            set { if (SetProperty(ref _isSelectedAll, value)) { OnPropertyChanged("IsSelectCalendarFolder"); } }
        }

        /// <summary>
        /// Starting as true keeps IsSelectCalendarFolder false until a status has been loaded.
        /// </summary>
        private bool _isSelectedAll =true;

        public bool IsSelectCalendarFolder
        {
            // This is true only when syncing is enabled and not every folder is selected. For
            // example, IsEnable true with IsSelectedAll false gives true, and any disabled state
            // gives false.
            get => !IsSelectedAll && IsEnable;
        }

        private readonly INavigationService _navigationService;
        private readonly IOutlookSyncService _outlookSyncService;
        private readonly IUIThreadService _uiThreadService;

        public SyncPreferencesCalendarViewModel(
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

            // Each handler added here is removed in Uninitialize. Keep the two lists matching so
            // that no handler runs on a torn-down view model.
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

        public void NavigateToPage(Type page, Object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }

        /// <summary>
        /// The folder list does not come back from this call; it arrives later through
        /// OnGetOutlookFolderItemListEvent.
        /// </summary>
        public void GetOutlookFolderItemList()
        {
            _outlookSyncService.GetOutlookFolderItemList(SyncItemType.Calendar);
        }

        /// <summary>
        /// Expects Status to be set. The label depends on the number of selected folders: with none
        /// it shows the select-folder prompt, with one it shows that folder's name, and with three
        /// it fills the template with the first folder's name and 2.
        /// </summary>
        public void UpdateText()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (Status.arrSelectedFolders.Count == 0)
                {
                    NumFolderText = "MNU_SelectFolder".GetLocalized();
                    return;
                }
                else if (Status.arrSelectedFolders.Count == 1)
                {
                    NumFolderText = Status.arrSelectedFolders.First().strFolderName;
                    return;
                }
                NumFolderText = string.Format(
                    "MSG_UserSelectFolder2".GetLocalized(),
                    Status.arrSelectedFolders.First().strFolderName,
                    Status.arrSelectedFolders.Count - 1
                    );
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
                // Any payload that is not a collection of OutlookFolderInfo is ignored, and Status
                // stays unchanged.
                if (obj is ObservableCollection<OutlookFolderInfo> arrOutlookFolders)
                {
                    this.Status.arrOutlookFolders = arrOutlookFolders;
                }
            });
        }

        /// <summary>
        /// If the shell view model cannot be resolved as a ViewModelBase, or has no
        /// GetCurrentUIStatus method, nothing is changed. Otherwise IsEnable is set before
        /// IsSelectedAll, and IsSelectedAll is then forced to false when sync is disabled.
        /// UpdateText queues one more UI-thread update after this one.
        /// </summary>
        public void GetCurrentSyncUIStatusFromSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                var provider = App.Current.Scope.ServiceProvider;
                var type = typeof(SyncPreferencesShellPageViewModel);
                var viewModel = provider.GetService(type) as ViewModelBase;
                if (viewModel != null)
                {
                    var method = type.GetMethod("GetCurrentUIStatus");
                    if (method != null)
                    {
                        Status = (SyncItemUIInfo)method.Invoke(viewModel, new object[] { SyncItemType.Calendar });
                        IsEnable = Status.bEnabled;
                        if (IsSelectedAll != Status.bAllChecked) { IsSelectedAll = Status.bAllChecked; }
                        if(!IsEnable){ IsSelectedAll = false; }
                        UpdateText();
                    }
                }
            });
        }

        /// <summary>
        /// Writes the calendar Status back to the shell view model by reflection. The same
        /// missing-service or missing-method cases apply and make this a no-op.
        /// </summary>
        public void SetCurrentSyncUIStatusToSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                var provider = App.Current.Scope.ServiceProvider;
                var type = typeof(SyncPreferencesShellPageViewModel);
                var viewModel = provider.GetService(type) as ViewModelBase;
                if (viewModel != null)
                {
                    var method = type.GetMethod("SetCurrentUIStatus");
                    if (method != null)
                    {
                        method.Invoke(viewModel, new object[] { SyncItemType.Calendar, Status });
                    }
                }
            });
        }

        public void ChangeEnableState(SyncItemUIInfo status)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // The guard tests the current Status, not the status argument. The new value is
                // therefore applied only after a status has already been loaded.
                if (!object.Equals(Status, null))
                {
                    Status = status;
                    IsEnable = Status.bEnabled;
                    if (!IsEnable) { IsSelectedAll = false; }
                    else { IsSelectedAll = Status.bAllChecked; }
                    // If the incoming status has no Outlook folders, a reload is requested with
                    // syncing enabled and all folders checked, and the result comes back through
                    // OnOutlookFolderReLoadedEvent. Otherwise the existing folders are used to
                    // fill in an empty selection.
                    if (status.arrOutlookFolders.Count == 0)
                    {
                        var param = new SyncServiceItemInfo();
                        param._bEnabled = true;
                        param._bAllChecked = true;
                        _outlookSyncService.ReloadOutlookFolder(SyncItemType.Calendar, param, false);
                    }
                    else
                    {
                        UpdateSelectedFolderInfo();
                    }
                }
            });
        }

        /// <summary>
        /// Runs on the service's save event and pushes the current calendar Status to the service
        /// in its service-side form. Status must already be set.
        /// </summary>
        private void OnClickOKButton()
        {
            _outlookSyncService.UpdateSyncUISetting(SyncItemType.Calendar, Status.ConvertSyncItemUIInfo2SyncServiceItemInfo());
        }

        private void OnSyncSettingUpdateEvent(SyncServiceUIStatus status)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Updates from the service are applied only when the calendar item is enabled in
                // them; a disabled item leaves Status as it is.
                if (status.calendarItemInfo._bEnabled)
                {
                    Status.UpdateInfoFromSyncServiceItemInfo(status.calendarItemInfo);
                }
            });
        }

        private void OnOutlookFolderReLoadedEvent(SyncServiceUIStatus status, bool isRefresh)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (status.calendarItemInfo._bEnabled)
                {
                    // A refresh copies only the two folder lists. A non-refresh applies the full
                    // item info. In both cases IsSelectedAll then mirrors the status's bAllChecked
                    // value.
                    if (isRefresh)
                    {
                        Status.arrOutlookFolders = status.calendarItemInfo._arrOutlookFolders;
                        Status.arrSelectedFolders = status.calendarItemInfo._arrSelectedFolders;
                    }
                    else
                    {
                        Status.UpdateInfoFromSyncServiceItemInfo(status.calendarItemInfo);
                    }
                    IsSelectedAll = Status.bAllChecked;
                }
            });
        }

        /// <summary>
        /// Runs on the caller's thread and edits Status in place. When sync is enabled, nothing is
        /// selected and folders exist, every available folder becomes selected. If no target folder
        /// path is set, the first folder becomes the target. Then the label is refreshed.
        /// </summary>
        public void UpdateSelectedFolderInfo()
        {
            SyncItemUIInfo status = this.Status;
            if (status.bEnabled && status.arrSelectedFolders.Count == 0 && status.arrOutlookFolders.Count > 0)
            {
                status.arrSelectedFolders = status.arrOutlookFolders;
                if (status._targetFolder.strFolderPath == null || status._targetFolder.strFolderPath.Length == 0)
                {
                    status._targetFolder = status.arrSelectedFolders[0];
                }
                UpdateText();
            }
        }
    }
}
