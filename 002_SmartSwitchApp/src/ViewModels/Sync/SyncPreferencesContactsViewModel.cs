/*
 * Drives the contacts page of the Outlook sync preferences and keeps one shared SyncItemUIInfo,
 * Status, in step with the shell page view model and with IOutlookSyncService. Status is read from
 * the shell's GetCurrentUIStatus and written back to its SetCurrentUIStatus through reflection,
 * and service events merge new settings or folder lists into it. Each change then runs through
 * UpdateSelectedFolderInfo, UpdateText and UpdateSyncDirection, which turn Status into the bound
 * flags and texts. Most updates are queued with IUIThreadService.UpdateUIThreadAsync. Service
 * events are subscribed in Initialize or RegisterHandlers and released in the matching
 * Uninitialize or UnregisterHandlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;


namespace SmartSwitchApp.ViewModels.Sync
{
    public class SyncPreferencesContactsViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IOutlookSyncService _outlookSyncService;
        private readonly IUIThreadService _uiThreadService;

        /// <summary>
        /// Shared state for the page; it is replaced by GetCurrentSyncUIStatusFromSyncPrefShell and
        /// ChangeEnableState, and mutated in place by the service event handlers.
        /// </summary>
        private SyncItemUIInfo _status;
        public SyncItemUIInfo Status
        {
            get => _status;
            set
            {
                SetProperty(ref _status, value);
            }

        }
        /// <summary>
        /// Starts true so IsSelectOutlookFolder depends only on IsSelectedAll until a status is
        /// loaded.
        /// </summary>
        private bool _isEnable = true;
        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                if(SetProperty(ref _isEnable, value))
                {
                    // IsSelectOutlookFolder is computed from this value, so bindings must be told
                    // it may have changed.
                    OnPropertyChanged(nameof(IsSelectOutlookFolder));
                }
            }
        }
        private string _numFolderText;

        public string NumFolderText
        {
            get => _numFolderText;
            set
            {
                SetProperty(ref _numFolderText, value);
            }

        }
        /// <summary>
        /// Starts true, which keeps both folder-selection computed properties false until a status
        /// says otherwise.
        /// </summary>
        private bool _isSelectedAll = true;
        public bool IsSelectedAll
        {
            get => _isSelectedAll;
            set
            {
                if(SetProperty(ref _isSelectedAll, value))
                {
                    // Both computed properties read IsSelectedAll, so a change here must refresh
                    // each of them.
                    OnPropertyChanged(nameof(EnableSelectOutlookFolder));
                    OnPropertyChanged(nameof(IsSelectOutlookFolder));
                }
            }
        }
        private bool _isEnableSelectedTargetFolder;
        public bool IsEnableSelectedTargetFolder
        {
            get => _isEnableSelectedTargetFolder;
            set
            {
                SetProperty(ref _isEnableSelectedTargetFolder, value);
            }
        }
        private string _targetFolderText;
        public string TargetFolderText
        {
            get => _targetFolderText;
            set
            {
                SetProperty(ref _targetFolderText, value);
            }
        }

        private bool _isEnableSelectOutlookSync;

        public bool IsEnableSelectOutlookSync
        {
            get => _isEnableSelectOutlookSync;
            set
            {
                if (SetProperty(ref _isEnableSelectOutlookSync, value))
                {
                    // EnableSelectOutlookFolder is computed from this flag, so it must be
                    // refreshed when the flag changes.
                    OnPropertyChanged(nameof(EnableSelectOutlookFolder));
                }
            }
        }
        private string _contactSyncToFolder;
        public string ContactSyncToFolder
        {
            get => _contactSyncToFolder;
            set
            {
                SetProperty(ref _contactSyncToFolder, value);
            }
        }
        private ObservableCollection<string> _listSyncDirectionOption;
        public ObservableCollection<string> ListSyncDirectionOption
        {
            get => _listSyncDirectionOption;
            set
            {
                SetProperty(ref _listSyncDirectionOption, value);
            }
        }
        /// <summary>
        /// True only when individual folders are chosen and the sync direction allows picking
        /// Outlook folders.
        /// </summary>
        public bool EnableSelectOutlookFolder => !IsSelectedAll && IsEnableSelectOutlookSync;

        /// <summary>
        /// True only when individual folders are chosen and contact sync is enabled.
        /// </summary>
        public bool IsSelectOutlookFolder => !IsSelectedAll && IsEnable;
        public SyncPreferencesContactsViewModel(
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
            // Holds a resource key, not localized text; the ko-KR culture gets a different key.
            ContactSyncToFolder = "MSG_SyncToFolder";
            if(System.Globalization.CultureInfo.CurrentCulture.Name == "ko-KR")
            {
                ContactSyncToFolder = "MSG_SyncToFolder_1";
            }
            // Option order follows the display order: devices and Outlook, devices only, Outlook
            // only.
            ListSyncDirectionOption = new ObservableCollection<string>
            {
               "MSG_DevicesAndOutlook".GetLocalized(),
               "MSG_DevicesOnly".GetLocalized(),
               "MSG_OutlookOnly".GetLocalized()
            };
            // OK-button saves, setting updates and folder reloads reach this page only while it is
            // initialized.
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
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }
        public void GetOutlookFolderItemList()
        {
            _outlookSyncService.GetOutlookFolderItemList(SyncItemType.Contact);
        }

        /// <summary>
        /// Builds the folder summary on the UI thread. For example, with bAllChecked false: 0
        /// selected folders gives the localized "MNU_SelectFolder", 1 gives that folder's name, and
        /// 3 gives "MSG_UserSelectFolder2" formatted with the first name and 2. When bAllChecked is
        /// true and folders are selected, the current text is kept.
        /// </summary>
        public void UpdateText()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (Status.arrSelectedFolders.Count == 0)
                {
                    NumFolderText = "MNU_SelectFolder".GetLocalized();
                }
                else if (Status.bAllChecked == false && Status.arrSelectedFolders.Count == 1)
                {
                    NumFolderText = Status.arrSelectedFolders.First().strFolderName;
                }
                else if (Status.bAllChecked == false)
                {
                    NumFolderText = string.Format("MSG_UserSelectFolder2".GetLocalized(), Status.arrSelectedFolders.First().strFolderName, Status.arrSelectedFolders.Count - 1);
                }
                // Runs inside the same queued action, so the direction flags are recomputed from
                // the Status just summarized.
                UpdateSyncDirection();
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
                // Only a folder collection of the expected type replaces the list; any other
                // payload is ignored.
                if (obj is ObservableCollection<OutlookFolderInfo> arrFolderList)
                {
                    Status.arrOutlookFolders = arrFolderList;
                }
            });
        }

        //SyncPreferenceShellPageViewModel에서 현재 UI 세팅 상황을 가져 옴
        public void GetCurrentSyncUIStatusFromSyncPrefShell()
        {
            // The parent view model is resolved from the app scope and called by method name, so
            // nothing happens if either is absent.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                var parentViewModel = App.Current.Scope.ServiceProvider.GetService(typeof(SyncPreferencesShellPageViewModel)) as ViewModelBase;
                if (parentViewModel is not null)
                {
                    var methodInfo = typeof(SyncPreferencesShellPageViewModel).GetMethod("GetCurrentUIStatus");

                    if (methodInfo is not null)
                    {
                        Status = (SyncItemUIInfo)methodInfo.Invoke(parentViewModel, [SyncItemType.Contact]);
                        IsEnable = Status.bEnabled;

                        if (IsSelectedAll != Status.bAllChecked)
                        {
                            IsSelectedAll = Status.bAllChecked;
                        }
                        // The target folder text is set before UpdateText because
                        // UpdateSyncDirection compares TargetFolderText with the placeholder to
                        // decide whether the target folder can be chosen.
                        UpdateTargetFolderText();
                        UpdateText();
                    }
                }
            });
        }
        //SyncPreferenceShellPageViewModel에 현재 UI 세팅을 저장
        public void SetCurrentSyncUIStatusToSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                var parentViewModel = App.Current.Scope.ServiceProvider.GetService(typeof(SyncPreferencesShellPageViewModel)) as ViewModelBase;
                if (parentViewModel is not null)
                {
                    var methodInfo = typeof(SyncPreferencesShellPageViewModel).GetMethod("SetCurrentUIStatus");

                    if (methodInfo is not null)
                    {
                        // Sends the current Status object back to the shell under the Contact item
                        // type.
                        methodInfo.Invoke(parentViewModel, [SyncItemType.Contact, Status]);
                    }
                }
            });

        }
        public void ChangeEnableState(SyncItemUIInfo status)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // This checks the current Status, not the argument, so a status passed in before
                // any Status has been loaded is dropped.
                if (!object.Equals(Status, null))
                {
                    Status = status;
                    IsEnable = Status.bEnabled;
                    // With no known Outlook folders, the texts are not refreshed here; the service
                    // is asked to reload the contact folders as enabled with all folders checked,
                    // passing false as the last argument.
                    if (status.arrOutlookFolders.Count == 0)
                    {
                        var outlookFolderItemStatus = new SyncServiceItemInfo();
                        outlookFolderItemStatus._bEnabled = true;
                        outlookFolderItemStatus._bAllChecked = true;

                        _outlookSyncService.ReloadOutlookFolder(SyncItemType.Contact, outlookFolderItemStatus, false);
                    }
                    else
                    {
                        UpdateSelectedFolderInfo();
                    }
                }
            });
        }
        //SyncPreferencesShell에서 이벤트를 받음
        private void OnClickOKButton()
        {
            // Raised through OnSaveSettingEvent; it converts Status to the service format and
            // stores it as the contact setting.
            _outlookSyncService.UpdateSyncUISetting(SyncItemType.Contact, Status.ConvertSyncItemUIInfo2SyncServiceItemInfo());
        }
        /// <summary>
        /// Maps Status onto the enable flags. When sync is off, every selection flag is reset and
        /// IsSelectedAll is forced to false. When it is on, the direction decides which side can be
        /// picked: two-way allows both, device-to-PC only the Outlook folders, and PC-to-device
        /// only the target folder.
        /// </summary>
        public void UpdateSyncDirection()
        {
            if (!Status.bEnabled)
            {
                IsEnableSelectedTargetFolder = true;
                IsEnableSelectOutlookSync = true;
                IsSelectedAll = false;
                IsEnable = false;
            }
            else
            {
                IsEnable = true;
                IsSelectedAll = Status.bAllChecked;
                // With no Outlook folders the target folder cannot be chosen, and the Outlook sync
                // flag keeps its previous value.
                if (Status.arrOutlookFolders.Count == 0)
                {
                    IsEnableSelectedTargetFolder = false;
                    return;
                }
                // A direction value outside these three cases leaves both flags as they were.
                switch ((SyncDirection)Status.syncDirection)
                {
                    case SyncDirection.SYNCDIR_TWOWAY:
                        IsEnableSelectedTargetFolder = true;
                        IsEnableSelectOutlookSync = true;
                        break;
                    case SyncDirection.SYNCDIR_DEVICE_TO_PC:
                        IsEnableSelectedTargetFolder = false;
                        IsEnableSelectOutlookSync = true;
                        break;
                    case SyncDirection.SYNCDIR_PC_TO_DEVICE:
                        IsEnableSelectedTargetFolder = true;
                        IsEnableSelectOutlookSync = false;
                        break;
                }
                // A target folder that is still the placeholder text cannot be chosen, whatever
                // the direction allows.
                if (TargetFolderText == "MSG_CheckSelectSyncFolder".GetLocalized())
                {
                    IsEnableSelectedTargetFolder = false;
                }
                
            }

        }
        //대상 폴더 정보 variable에 저장, UI update
        private void UpdateTargetFolderText()
        {
            string folderName = Status._targetFolder.strFolderName;
            string folderPath = Status._targetFolder.strFolderPath;
            // An empty or null name shows the localized placeholder, which UpdateSyncDirection
            // later treats as "no target folder".
            if (folderName == null || folderName.Length == 0)
            {
                TargetFolderText = "MSG_CheckSelectSyncFolder".GetLocalized();
                IsEnableSelectedTargetFolder = false;
                return;
            }
            // Removes every double backslash, then shows each single backslash as a " > "
            // separator. For example, name "Contacts" with path \\Mailbox\Contacts becomes
            // "Contacts (Mailbox > Contacts)".
            folderPath = folderPath.Replace(@"\\", "");
            folderPath = folderPath.Replace(@"\", " > ");

            string showTargetFolderInfo = folderName + " (" + folderPath + ")";
            // Assigns only on a real change; otherwise the current text is kept.
            if(TargetFolderText != showTargetFolderInfo)
            {
                TargetFolderText = showTargetFolderInfo;
            }
        }
        //OutlookSyncService로부터 SyncSettingUpdate 이벤트를 받아 값 업데이트
        private void OnSyncSettingUpdateEvent(SyncServiceUIStatus status)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Updates for a disabled contact item are ignored, so Status keeps its last
                // enabled settings.
                if (status.contactItemInfo._bEnabled)
                {
                    Status.UpdateInfoFromSyncServiceItemInfo(status.contactItemInfo);
                    UpdateSelectedFolderInfo();
                }
            });
        }
        private void OnOutlookFolderReLoadedEvent(SyncServiceUIStatus status, bool isRefresh)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (status.contactItemInfo._bEnabled)
                {
                    // A refresh replaces only the two folder lists and leaves the direction and
                    // target folder in Status as they were; otherwise all contact settings are
                    // merged from the service.
                    if (isRefresh)
                    {
                        Status.arrOutlookFolders = status.contactItemInfo._arrOutlookFolders;
                        Status.arrSelectedFolders = status.contactItemInfo._arrSelectedFolders;
                    }
                    else
                    {
                        Status.UpdateInfoFromSyncServiceItemInfo(status.contactItemInfo);

                    }
                    // The all-checked flag may have changed in Status, so the bound flag is synced
                    // before the texts are rebuilt.
                    IsSelectedAll = Status.bAllChecked;
                    UpdateSelectedFolderInfo();
                }
            });
        }
        public void UpdateSelectedFolderInfo()
        {
            var syncItemUIInfo = Status;
            // When sync is enabled, nothing is selected and folders exist, every Outlook folder
            // becomes selected, so the summary never shows an empty selection.
            if (syncItemUIInfo.bEnabled && syncItemUIInfo.arrSelectedFolders.Count == 0 && syncItemUIInfo.arrOutlookFolders.Count > 0)
            {
                syncItemUIInfo.arrSelectedFolders = syncItemUIInfo.arrOutlookFolders;
                // An empty target path falls back to the first selected folder; a target folder
                // that is already set is kept.
                if (syncItemUIInfo._targetFolder.strFolderPath == null || syncItemUIInfo._targetFolder.strFolderPath.Length == 0)
                {
                    syncItemUIInfo._targetFolder = syncItemUIInfo.arrSelectedFolders[0];
                }
            }
            // Refreshes the folder summary and direction flags, then the target folder text, from
            // the updated Status.
            UpdateText();
            UpdateTargetFolderText();
        }
    }
    
}
