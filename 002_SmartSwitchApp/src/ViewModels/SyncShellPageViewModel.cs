/*
 * Runs the sync page for contacts, calendar and tasks between a connected device and the PC. It
 * passes commands (init, start, cancel, return to main) to IOutlookSyncService and turns the
 * service's and device manager's events into bindable text, progress and dialog state. Most
 * handlers queue their property writes and dialogs through IUIThreadService instead of doing them
 * in place. Several service callbacks must return an answer synchronously, so they block the
 * calling thread on an AutoResetEvent until a dialog or the conflict page supplies it. Initialize
 * subscribes to a set of events and Uninitialize removes the same set, first releasing any pending
 * duplication wait.
 */
using Microsoft.UI.Xaml.Controls;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Sync;
using SmartSwitchApp.Views.Sync.Dialogs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SmartSwitchApp.ViewModels
{
    public class SyncShellPageViewModel : ScopedViewModel
    {
        /// <summary>
        /// These three values are the only ones written to SyncMode. READY is set at setup and by
        /// BackToMain, SYNCING by StartSync, and COMPLETE when IsSyncCompleted becomes true.
        /// CancelSync compares against SYNCING to decide whether a confirmation dialog is needed at
        /// all.
        /// </summary>
        private const int SYNC_STATUS_READY = 0;
        private const int SYNC_STATUS_SYNCING = 1;
        private const int SYNC_STATUS_COMPLETE = 2;

        private readonly IOutlookSyncService _outlookSyncService;
        private readonly INavigationService _navigationService;
        private readonly IUIThreadService _uiThreadService;
        private readonly ISyncDuplicationPopupInformation _syncDuplicationPopupService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDeviceManager _deviceManager;
        /// <summary>
        /// Token returned by the aggregator's Subscribe. Uninitialize disposes it to end the
        /// AppCloseEvent subscription, so it must be assigned in Initialize before Uninitialize can
        /// run.
        /// </summary>
        private Events<AppCloseEvent> _enableAppCloseEvent;
        /// <summary>
        /// Remembers a popup that changes later behaviour. In the shown code it is only set to
        /// DisconnectedWhenSyncing by OnPopRequestHandler and reset to None by RegisterHandlers.
        /// OnSyncCompleted and OnDeviceDisconnectedEvent both check it.
        /// </summary>
        private OutlookSyncPopupType _popupType;
        /// <summary>
        /// Starts true, so the loading panel shows from the start. It is cleared when the service
        /// reports its settings (EnablePreferenceHyperlinkButton) or when the service reports that
        /// the PC-side application is missing.
        /// </summary>
        private bool _enableLoadingPanel = true;
        private string _syncDeviceName;
        private string _lastestSyncDesc;
        private string _lastestSyncTime;
        private int _syncMode;
        public string _syncPercent;
        public string _syncProgressText;
        private bool _isEnablePreferenceHyperlinkButton;
        private bool _isEnableSyncButton;
        private bool _isSyncCompleted;
        public string _syncResultDesc1;
        public string _syncResultDesc2;
        /// <summary>
        /// Static, so all instances of this view model share one event. It starts unsignaled, so
        /// OnDuplicationPopup blocks until UpdateDuplicationState calls Set. An AutoResetEvent lets
        /// exactly one waiter through per Set and then resets itself.
        /// </summary>
        private static AutoResetEvent duplicationPopupWaitEvent = new AutoResetEvent(false);
        /// <summary>
        /// Static flag that is true once OnDuplicationPopup is about to wait.
        /// UpdateDuplicationState calls Set only while it is true. Without that guard, a Set with
        /// no waiter would leave the event signaled, and the next duplication wait would return at
        /// once with a stale ConfirmResult.
        /// </summary>
        private static bool _bDuplicationPopup = false;

        public SyncShellPageViewModel(
            INavigationService navigationService,
            IOutlookSyncService outlookSyncService,
            ISyncDuplicationPopupInformation syncDuplicationPopupService,
            IUIThreadService uiThreadService,
            IEventAggregator eventAggregator,
            IDeviceManager deviceManager
            )
        {
            _outlookSyncService = outlookSyncService;
            _navigationService = navigationService;
            _syncDuplicationPopupService = syncDuplicationPopupService;
            _uiThreadService = uiThreadService;
            _eventAggregator = eventAggregator;
            _deviceManager = deviceManager;
            
            // Called only after every service field is assigned. Keep it last, because the
            // overrides below (Initialize, Uninitialize) dereference these fields.
            InitializeBase();
        }

        /// <summary>
        /// Wires the service and device-manager events to this instance and puts the page into its
        /// starting state. Every += here has a matching -= in Uninitialize. A missed removal would
        /// keep this instance reachable from the service, and its handlers would keep firing after
        /// the page is gone.
        /// </summary>
        protected override void Initialize()
        {
            // Setup OnEvents
            _outlookSyncService.OnLastestSyncUpdatedEvent += OnLatestSyncUpdated;
            _outlookSyncService.OnSyncProgressEvent += OnSyncProgress;
            _outlookSyncService.OnSyncSettingUpdateEvent += EnablePreferenceHyperlinkButton;
            _outlookSyncService.OnSyncCompleted += OnSyncCompleted;
            _outlookSyncService.OnDuplicationPopup += OnDuplicationPopup;
            _outlookSyncService.OnSaveSettingEvent += OnClickOKButton;
            _outlookSyncService.OnMassDeletionPopup += OnMassDeletionPopup;
            _outlookSyncService.OnPopupRequestEvent += OnPopRequestHandler;
            _outlookSyncService.OnGetOutlookFolderFailedEvent += OnGetOutlookFolderFailedEvent;
            _deviceManager.OnDeviceConnectingEvent += OnDeviceConnectingEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;

            // Subscribe returns a disposable token that is kept in _enableAppCloseEvent. Disposing
            // that token is how Uninitialize stops OnAppCloseEvent from being called.
            _enableAppCloseEvent = _eventAggregator.Subscribe<AppCloseEvent>(OnAppCloseEvent);
            
            // Starts in READY with both the preference link and the sync button disabled.
            // EnablePreferenceHyperlinkButton turns the link on once the service reports settings.
            // UpdateSyncDescription turns the sync button on once at least one data type is
            // enabled.
            ChangeSyncStatus(SYNC_STATUS_READY);
            IsEnablePreferenceHyperlinkButton = false;
            IsEnableSyncButton = false;
        }

        /// <summary>
        /// Tears down in a fixed order: release a blocked duplication callback, stop the service,
        /// detach its handlers, detach the device-manager handlers, end the app-close subscription,
        /// and then run base cleanup.
        /// </summary>
        protected override void Uninitialize()
        {
            // Runs first so that a service thread blocked in OnDuplicationPopup is released before
            // StopOutlookSyncService is called. Otherwise the blocked thread would wait on an
            // event that nobody sets any more.
            UpdateDuplicationState();
            if (_outlookSyncService != null)
            {
                // The service is stopped before its events are detached. Events that fire during
                // the stop still reach this view model's handlers.
                _outlookSyncService.StopOutlookSyncService();
                _outlookSyncService.OnLastestSyncUpdatedEvent -= OnLatestSyncUpdated;
                _outlookSyncService.OnSyncProgressEvent -= OnSyncProgress;
                _outlookSyncService.OnSyncSettingUpdateEvent -= EnablePreferenceHyperlinkButton;
                _outlookSyncService.OnSyncCompleted -= OnSyncCompleted;
                _outlookSyncService.OnDuplicationPopup -= OnDuplicationPopup;
                _outlookSyncService.OnSaveSettingEvent -= OnClickOKButton;
                _outlookSyncService.OnMassDeletionPopup -= OnMassDeletionPopup;
                _outlookSyncService.OnPopupRequestEvent -= OnPopRequestHandler;
                _outlookSyncService.OnGetOutlookFolderFailedEvent -= OnGetOutlookFolderFailedEvent;
            }
            // Unlike _outlookSyncService, _deviceManager is not null-checked here. The constructor
            // stores whatever was injected.
            _deviceManager.OnDeviceConnectingEvent -= OnDeviceConnectingEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
            // Ends the AppCloseEvent subscription. This relies on Initialize having run, since
            // that is where _enableAppCloseEvent is assigned.
            _enableAppCloseEvent.Dispose();
            base.Uninitialize();
        }

        protected override void RegisterHandlers()
        {
            // Clears any DisconnectedWhenSyncing marker, so that OnSyncCompleted shows its summary
            // and OnDeviceDisconnectedEvent hides dialogs again.
            _popupType = OutlookSyncPopupType.None;
        }

        /// <summary>
        /// Handles the app-wide close request. It acts only when the close happens while a sync is
        /// running, and it asks for confirmation before dropping the sync and exiting.
        /// </summary>
        public void OnAppCloseEvent(AppCloseEvent eventArg)
        {
            if (!eventArg.IsSyncing)
            {
                return;
            }
            
            // If a dialog is already open, the close warning is not shown. This prevents a second
            // dialog from being stacked over the current one. _dialog, _xamlRoot, CreateDialog and
            // ReleaseDialog come from the base class.
            if (_dialog != null)
            {
                return;
            }
            // Fire-and-forget: the handler returns before the user answers. The outcome is acted
            // on inside the lambda once ShowAsync completes.
            _ = _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                CreateDialog(_xamlRoot);
                _dialog.Title = "MNU_Notify".GetLocalized();
                _dialog.Content = string.Format("MSG_WarnCloseWhileWorking".GetLocalized());
                _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
                var Result = await _dialog.ShowAsync();

                ReleaseDialog();

                // Only Confirm (Action1) calls ResetSyncing on the service and then exits the app.
                // Cancel, or a dialog hidden from elsewhere (for example by
                // HiddenAppCloseWarningPopup when the sync finishes), leaves the sync running.
                if (Result == OneUIContentDialogResult.Action1)
                {
                    _outlookSyncService.ResetSyncing();
                    App.Current.Exit();
                }
            });
        }

        /// <summary>
        /// Sets up the service on first use and otherwise just refreshes the summary. The full
        /// setup runs when there is no connected device name (an empty string) or the PC-side store
        /// is not loaded. The else branch reuses a service that is already prepared.
        /// </summary>
        public void InitSyncService()
        {
            if (_outlookSyncService.GetConnectedDeviceName().Length == 0 || !_outlookSyncService.IsOutlookLoaded())
            {
                _ = _uiThreadService.UpdateUIThreadAsync(() =>
                {
                    // Order matters: the service is given its localized labels first, then it
                    // refreshes device information, then it loads folders. All three steps run in
                    // one queued UI-thread callback.
                    _outlookSyncService.InitOutlookSyncService(CreatedSyncTextResources());
                    _outlookSyncService.UpdateSyncDeviceInfo();
                    _outlookSyncService?.InitOutlookFolders();
                });
                
            }
            else
            {
                // Already initialized, so only the latest-sync text and device name are re-read
                // from the service.
                OnLatestSyncUpdated();
            }
        }

        /// <summary>
        /// Builds the label table passed to InitOutlookSyncService. Each entry pairs a resource key
        /// (strID) with that key's text in the current language (strText), so the receiving side
        /// can match labels by key. Adding a label means adding one line with the same key in both
        /// places.
        /// </summary>
        private SyncTextResource[] CreatedSyncTextResources()
        {
            List<SyncTextResource> syncTextResources = new List<SyncTextResource>();
            syncTextResources.Add(new SyncTextResource { strID = "MNU_FirstName", strText = "MNU_FirstName".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_LastName", strText = "MNU_LastName".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_NickName", strText = "MNU_NickName".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_MiddleName", strText = "MNU_MiddleName".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_NameSuffix", strText = "MNU_NameSuffix".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_ReadingName", strText = "MNU_ReadingName".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Work", strText = "MNU_Work".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_OfficialTitle", strText = "MNU_OfficialTitle".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Department", strText = "MNU_Department".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Manager", strText = "MNU_Manager".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Title", strText = "MNU_Title".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Spouse", strText = "MNU_Spouse".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Children", strText = "MNU_Children".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_ReferedBy", strText = "MNU_ReferedBy".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Group", strText = "MNU_Group".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Assistant", strText = "MNU_Assistant".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Mobile", strText = "MNU_Mobile".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Office", strText = "MNU_Office".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Home", strText = "MNU_Home".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_CalType_Other", strText = "MNU_CalType_Other".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Fax", strText = "MNU_Fax".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RadioTel", strText = "MNU_RadioTel".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_ISDN", strText = "MNU_ISDN".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_CarPhone", strText = "MNU_CarPhone".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Email", strText = "MNU_Email".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Address", strText = "MNU_Address".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_ExtendedAddress", strText = "MNU_ExtendedAddress".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_AddrLocality", strText = "MNU_AddrLocality".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Country", strText = "MNU_Country".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_AddrZip", strText = "MNU_AddrZip".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_AddrPOBox", strText = "MNU_AddrPOBox".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_AddrRegion", strText = "MNU_AddrRegion".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_AddrStreet", strText = "MNU_AddrStreet".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_URL", strText = "MSG_URL".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Messenger", strText = "MNU_Messenger".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Memo", strText = "MNU_Memo".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Anniversary", strText = "MNU_Anniversary".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Birthday", strText = "MNU_Birthday".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_StartTime", strText = "MNU_StartTime".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_EndTime", strText = "MNU_EndTime".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Location", strText = "MNU_Location".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Alarm", strText = "MNU_Alarm".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_GetRecurrenceTypeString", strText = "MNU_GetRecurrenceTypeString".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Repeat", strText = "MNU_Repeat".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Day", strText = "MSG_Dup_Conf_RecurPopup_Day".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Sunday1", strText = "MNU_Sunday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Monday1", strText = "MNU_Monday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Tuesday1", strText = "MNU_Tuesday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Wednesday1", strText = "MNU_Wednesday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Thursday1", strText = "MNU_Thursday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Friday1", strText = "MNU_Friday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Saturday1", strText = "MNU_Saturday1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Week", strText = "MSG_Dup_Conf_RecurPopup_Week".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Month", strText = "MSG_Dup_Conf_RecurPopup_Month".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_First1", strText = "MNU_First1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Second1", strText = "MNU_Second1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Third1", strText = "MNU_Third1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Fourth1", strText = "MNU_Fourth1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Last1", strText = "MNU_Last1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Month_Nth", strText = "MSG_Dup_Conf_RecurPopup_Month_Nth".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_January", strText = "MNU_January".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_February", strText = "MNU_February".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_March", strText = "MNU_March".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_April", strText = "MNU_April".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_May", strText = "MNU_May".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_June", strText = "MNU_June".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_July", strText = "MNU_July".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_August", strText = "MNU_August".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_September", strText = "MNU_September".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_October", strText = "MNU_October".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_November", strText = "MNU_November".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_December", strText = "MNU_December".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Year", strText = "MSG_Dup_Conf_RecurPopup_Year".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Dup_Conf_RecurPopup_Year_Nth", strText = "MSG_Dup_Conf_RecurPopup_Year_Nth".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceDaily", strText = "MNU_RecurrenceDaily".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceWeekly", strText = "MNU_RecurrenceWeekly".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceMonthly", strText = "MNU_RecurrenceMonthly".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceYearly", strText = "MNU_RecurrenceYearly".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceExpireDate", strText = "MNU_RecurrenceExpireDate".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceForever", strText = "MNU_RecurrenceForever".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_RecurrenceEvery", strText = "MNU_RecurrenceEvery".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_CalType_Important", strText = "MNU_CalType_Important".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Priority_Undefined", strText = "MNU_Priority_Undefined".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Priority_Low", strText = "MNU_Priority_Low".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Priority_Middle", strText = "MNU_Priority_Middle".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Priority_High", strText = "MNU_Priority_High".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_DetailWindowDay", strText = "MNU_DetailWindowDay".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Hour", strText = "MNU_Hour".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_NoSign", strText = "MNU_NoSign".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_DetailWindowMinute", strText = "MNU_DetailWindowMinute".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Empty", strText = "MNU_Empty".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MSG_Phonebook", strText = "MSG_Phonebook".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_Schedule1", strText = "MNU_Schedule1".GetLocalized() });
            syncTextResources.Add(new SyncTextResource { strID = "MNU_TodoString", strText = "MNU_TodoString".GetLocalized() });
            // The array keeps insertion order. It is rebuilt on every call, so it always reflects
            // the culture that is active when InitSyncService runs.
            return syncTextResources.ToArray();
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        /// <summary>
        /// All state properties have private setters and go through SetProperty, so only this view
        /// model changes them and bound views are notified on change.
        /// </summary>
        public string SyncDeviceName { get => _syncDeviceName; private set => SetProperty(ref _syncDeviceName, value); }
        public string LastestSyncDesc { get => _lastestSyncDesc; private set => SetProperty(ref _lastestSyncDesc, value); }
        public string LastestSyncTime { get => _lastestSyncTime; private set => SetProperty(ref _lastestSyncTime, value); }
        public int SyncMode { get => _syncMode; private set => SetProperty(ref _syncMode, value); }
        public string SyncPercent
        {
            get => _syncPercent;
            private set
            {
                SetProperty(ref _syncPercent, value);
            }
        }
        public string SyncProgressText
        {
            get => _syncProgressText;
            private set
            {
                SetProperty(ref _syncProgressText, value);
            }
        }
        public bool IsEnablePreferenceHyperlinkButton { get => _isEnablePreferenceHyperlinkButton; private set => SetProperty(ref _isEnablePreferenceHyperlinkButton, value); }
        public bool IsEnableSyncButton { get => _isEnableSyncButton; private set => SetProperty(ref _isEnableSyncButton, value); }
        /// <summary>
        /// Besides storing the value, setting this to true switches SyncMode to COMPLETE through
        /// ChangeSyncStatus.
        /// </summary>
        public bool IsSyncCompleted
        {
            get => _isSyncCompleted;
            private set
            {
                SetProperty(ref _isSyncCompleted, value);
                // Only a true value moves the mode. Setting false leaves SyncMode as it was.
                if (_isSyncCompleted)
                {
                    ChangeSyncStatus(SYNC_STATUS_COMPLETE);
                }
            }
        }
        public string SyncResultDesc1 { get => _syncResultDesc1; private set => SetProperty(ref _syncResultDesc1, value); }
        public string SyncResultDesc2 { get => _syncResultDesc2; private set => SetProperty(ref _syncResultDesc2, value); }
        /// <summary>
        /// This is the only state property with a public setter, so the view can also toggle the
        /// loading panel.
        /// </summary>
        public bool EnableLoadingPanel
        {
            get => _enableLoadingPanel;
            set => SetProperty(ref _enableLoadingPanel, value);
        }

        /// <summary>
        /// Refreshes the summary and device name from the service on the UI thread. If
        /// _outlookSyncService were null, the null-conditional calls would pass null to
        /// UpdateLastestSyncDesc, which then returns early.
        /// </summary>
        private void OnLatestSyncUpdated()
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                UpdateLastestSyncDesc(_outlookSyncService?.GetLastestSyncStatus());
                SyncDeviceName = _outlookSyncService?.GetConnectedDeviceName();
            });
        }

        /// <summary>
        /// Derives the two summary lines from a LastestSyncStatus snapshot. LastestSyncDesc lists
        /// the enabled data types. LastestSyncTime shows either the last sync date or a prompt to
        /// choose items. A null status changes nothing.
        /// </summary>
        private void UpdateLastestSyncDesc(LastestSyncStatus? status)
        {
            if (!status.HasValue)
                return;

            // Besides producing the text, UpdateSyncDescription sets IsEnableSyncButton. Calling
            // this method therefore also enables or disables the sync button.
            string strDataType = UpdateSyncDescription(status.GetValueOrDefault().bContactEnabled, status.GetValueOrDefault().bCalendarEnabled, status.GetValueOrDefault().bTaskEnabled);
            // The date is shown only when a history time exists and at least one of contacts,
            // calendar or tasks is enabled. For example, an empty time string, or a time with all
            // three disabled, falls through to the "select items" prompt.
            if (!(status.GetValueOrDefault().syncHistoryTime.Length == 0) && (status.GetValueOrDefault().bContactEnabled != false || status.GetValueOrDefault().bCalendarEnabled != false || status.GetValueOrDefault().bTaskEnabled != false))
            {
                var date = DateTime.MinValue;
                // If parsing fails, TryParse leaves date as DateTime.MinValue. That minimum date
                // is then displayed, formatted for the current culture.
                DateTime.TryParse(status.GetValueOrDefault().syncHistoryTime, out date);
                LastestSyncTime = "MNU_SyncLastSyncDate2".GetLocalized() + " : " + date.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                // The prompt text is formatted with the localized "MNU_Outlook" string as its
                // single argument.
                LastestSyncTime = string.Format(CultureInfo.CurrentCulture, "MSG_SelectSyncItem2".GetLocalized(), "MNU_Outlook".GetLocalized());
            }
            LastestSyncDesc = strDataType;
        }

        /// <summary>
        /// Refuses to start while any enabled data type lacks a target folder; the alert is shown
        /// by ShowNoSelectedTargetFolder. Otherwise it starts the service, marks the page as
        /// SYNCING and keeps the machine awake.
        /// </summary>
        public void StartSync()
        {
            if (ShowNoSelectedTargetFolder())
            {
                return ;
            }
            _outlookSyncService.StartOutlookSync();
            ChangeSyncStatus(SYNC_STATUS_SYNCING);
            // Paired with AllowSleepMode at the end of OnSyncCompleted. Sleep prevention stays in
            // effect until the service reports completion.
            OSEnvironmentUtil.PreventSleepMode();
        }

        /// <summary>
        /// Returns true after showing an alert when the sync cannot start. ShowAlertNoticePopup
        /// goes through ShowNoticePopup, which blocks the calling thread until the alert is
        /// dismissed.
        /// </summary>
        private bool ShowNoSelectedTargetFolder()
        {
            SyncServiceUIStatus status = _outlookSyncService.GetCurrentUIStatus();
            // First rule: at least one of contacts, calendar or tasks must be enabled. If all
            // three are off, the generic message is shown without a suffix.
            if (!status.contactItemInfo._bEnabled &&
                !status.calendarItemInfo._bEnabled &&
                !status.taskItemInfo._bEnabled)
            {
                ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized());
                return true;
            }
            // Then each enabled type is checked in the order contacts, calendar, tasks. A null or
            // empty folder path counts as missing. The first missing one produces the generic
            // message plus that type's name in parentheses, and the checks stop there.
            if (status.contactItemInfo._bEnabled)
            {
                if (status.contactItemInfo._targetFolder.strFolderPath == null || status.contactItemInfo._targetFolder.strFolderPath.Length == 0)
                {
                    ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_Contact".GetLocalized() + ")");
                    return true;
                }
            }
            if (status.calendarItemInfo._bEnabled)
            {
                if (status.calendarItemInfo._targetFolder.strFolderPath == null || status.calendarItemInfo._targetFolder.strFolderPath.Length == 0)
                {
                    ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_Schedule1".GetLocalized() + ")");
                    return true;
                }
            }
            if (status.taskItemInfo._bEnabled)
            {
                if (status.taskItemInfo._targetFolder.strFolderPath == null || status.taskItemInfo._targetFolder.strFolderPath.Length == 0)
                {
                    ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized() + " (" + "MNU_TodoString".GetLocalized() + ")");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes SyncMode from the UI thread. The call only queues the write and does not wait for
        /// it.
        /// </summary>
        public void ChangeSyncStatus(int mode)
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                SyncMode = mode;
            });
        }

        /// <summary>
        /// Converts one progress report into a percent string and a stage title. The raw percent is
        /// shifted into ranges that select the stage text, then folded back into 0–100 for display.
        /// </summary>
        private void OnSyncProgress(OutlookSyncProgressInfo info)
        {
            // Contact and contact-group types show the phonebook label, and calendar and
            // calendar-group types show the schedule label. Any other type falls to the to-do
            // label.
            OulookDataStoreType type = (OulookDataStoreType)info.type;
            string source = "";

            if (type == OulookDataStoreType.DS_OLCONTACT || type == OulookDataStoreType.DS_OLCONTACTGRP)
            {
                source = "MSG_Phonebook".GetLocalized();
            }
            else if (type == OulookDataStoreType.DS_OLCALENDAR || type == OulookDataStoreType.DS_OLCALENDARGRP)
            {
                source = "MNU_Schedule1".GetLocalized();
            }
            else
            {
                source = "MNU_TodoString".GetLocalized();
            }
            string title = "";
            double percentage = info.percent;
            SyncDirection direction = (SyncDirection)info.syncDirection;
            string deviceName = info.deviceName;

            // On the first progress report of a group type, the raw value is divided by 19. For
            // example, 95 becomes 5 and is shown as 5 %. A group type that does not meet this
            // condition under two-way sync matches no branch below, so its title stays empty and
            // its percent is used unchanged.
            if ((type == OulookDataStoreType.DS_OLCONTACTGRP || type == OulookDataStoreType.DS_OLCALENDARGRP) && info.bFirstCalendarGroupProgress)
            {
                percentage = percentage / 19;
                title = string.Format("MSG_OutlookSyncStatusGroup".GetLocalized(), deviceName, source);
            }
            else if ((type == OulookDataStoreType.DS_OLCONTACT || type == OulookDataStoreType.DS_OLCALENDAR || type == OulookDataStoreType.DS_OLTASK) && direction == SyncDirection.SYNCDIR_TWOWAY)
            {
                // Two-way item sync: 10 is added, and the sum selects the stage. Up to 55 is
                // device load, up to 100 is PC load, up to 150 is PC apply, and above that is
                // device apply. For example, a raw 120 becomes 130, which selects PC apply and is
                // then shown as 30 %.
                percentage = 10 + percentage;
                if (percentage <= 55)
                {
                    title = String.Format("MSG_OutlookSyncStatusDeviceLoad".GetLocalized(), deviceName, source);
                }
                else if (percentage <= 100)
                {
                    title = String.Format("MSG_OutlookSyncStatusOutlookLoad".GetLocalized(), source);
                }
                else if (percentage <= 150)
                {
                    title = String.Format("MSG_OutlookSyncStatusOutlookApply".GetLocalized(), deviceName, source);
                }
                else
                {
                    title = String.Format("MSG_OutlookSyncStatusDeviceApply".GetLocalized(), deviceName, source);
                }
            }
            else if (direction != SyncDirection.SYNCDIR_TWOWAY)
            {
                // One-way sync uses the same offset of 10, but the stage order depends on
                // direction. Device-to-PC goes device load, then PC load, then PC apply.
                // PC-to-device goes PC load, then device load, then device apply. A sum above 200
                // matches no branch and leaves the title empty.
                percentage = 10 + percentage;
                if (percentage <= 55 && direction == SyncDirection.SYNCDIR_DEVICE_TO_PC)
                {
                    title = String.Format("MSG_OutlookSyncStatusDeviceLoad".GetLocalized(), deviceName, source);
                }
                else if (percentage <= 55 && direction == SyncDirection.SYNCDIR_PC_TO_DEVICE)
                {
                    title = String.Format("MSG_OutlookSyncStatusOutlookLoad".GetLocalized(), source);
                }
                else if (percentage <= 100 && direction == SyncDirection.SYNCDIR_DEVICE_TO_PC)
                {
                    title = String.Format("MSG_OutlookSyncStatusOutlookLoad".GetLocalized(), source);
                }
                else if (percentage <= 100 && direction == SyncDirection.SYNCDIR_PC_TO_DEVICE)
                {
                    title = String.Format("MSG_OutlookSyncStatusDeviceLoad".GetLocalized(), deviceName, source);
                }
                else if (percentage <= 200 && direction == SyncDirection.SYNCDIR_DEVICE_TO_PC)
                {
                    title = String.Format("MSG_OutlookSyncStatusOutlookApply".GetLocalized(), deviceName, source);
                }
                else if (percentage <= 200 && direction == SyncDirection.SYNCDIR_PC_TO_DEVICE)
                {
                    title = String.Format("MSG_OutlookSyncStatusDeviceApply".GetLocalized(), deviceName, source);
                }
            }

            // Values past 100 belong to the second half of the two-way or one-way scale, so 100 is
            // subtracted to show progress within that half. For example, 180 becomes 80.
            if (double.Parse(percentage.ToString()) > 100)
            {
                percentage = percentage - 100;
            }

            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // The "P0" format multiplies by 100 and rounds to a whole percent in the current
                // culture. For example, percentage 30 becomes 0.30, which is shown as "30 %"
                // (spacing depends on the culture).
                SyncPercent = String.Format("{0}", (percentage / 100).ToString("P0", CultureInfo.CurrentCulture));
                SyncProgressText = title;
            });
        }

        /// <summary>
        /// Builds the result summary when the service finishes. The whole summary is skipped if a
        /// disconnect popup is in effect. In every case the method ends by letting the machine
        /// sleep again.
        /// </summary>
        private async void OnSyncCompleted(List<OutlookSyncResult> results)
        {
            // After DisconnectedWhenSyncing, the disconnect message already explains the outcome,
            // so no completion summary is built and the close warning is not hidden here.
            if (_popupType != OutlookSyncPopupType.DisconnectedWhenSyncing)
            {
                _ = _uiThreadService.UpdateUIThreadAsync(() =>
                {
                    // Setting this to true also moves SyncMode to COMPLETE through the property
                    // setter.
                    IsSyncCompleted = true;
                    string completeDataStores = "";
                    string completeDate = "";
                    string cancelDataStores = "";
                    string failDataStores = "";
                    // Each result is sorted by its syncError code into success, cancel or fail
                    // lists. Any code other than these three values is not added to any list.
                    foreach (OutlookSyncResult result in results)
                    {
                        if (result.syncError == 0)
                        {
                            completeDataStores += getStrDataType(result.storeType) + ", ";
                            // Overwritten on each success, so the time shown comes from the last
                            // successful result in the list.
                            completeDate = result.completeTime;
                        }
                        else if (result.syncError == 0x80050302) //cancel
                        {
                            cancelDataStores += getStrDataType(result.storeType) + ", ";
                        }
                        else if (result.syncError == 0x80050329)
                        {
                            failDataStores += getStrDataType(result.storeType) + ", ";
                        }
                    }

                    SyncResultDesc1 = String.Format("MSG_PIMSSyncStatus4".GetLocalized(), "MNU_Outlook".GetLocalized());
                    // TrimEnd removes any run of trailing commas and spaces. For example,
                    // "Phonebook, Schedule, " becomes "Phonebook, Schedule".
                    char[] chars = { ',', ' ' };
                    DateTime dt = DateTime.MinValue;
                    if (DateTime.TryParse(completeDate, out dt))
                    {
                        SyncResultDesc2 = dt.ToString() + " / " + completeDataStores.TrimEnd(chars);
                    }
                    else
                    {
                        SyncResultDesc2 = "Invalid DateTime" + " / " + completeDataStores.TrimEnd(chars);
                    }
                    if (cancelDataStores.Length > 0)
                    {
                        SyncResultDesc1 = String.Format("MSG_SyncUserCancel2".GetLocalized(), "MNU_Outlook".GetLocalized());
                        SyncResultDesc2 = "MSG_SyncFailGuide".GetLocalized();
                    }
                    if (failDataStores.Length > 0)
                    {
                        SyncResultDesc1 = String.Format("MSG_ErrorsSyncFailed".GetLocalized(), "MNU_Outlook".GetLocalized());
                        SyncResultDesc2 = "";
                    }
                });
                // Awaited, so any close-warning dialog is hidden before sleep is allowed again.
                await HiddenAppCloseWarningPopup();
            }

            // Runs on both paths, including after a disconnect. This matches the PreventSleepMode
            // call in StartSync.
            OSEnvironmentUtil.AllowSleepMode();
        }

        /// <summary>
        /// Hides whatever dialog is currently held in _dialog, not only the close warning. Callers
        /// await it so their next step runs after the hide has been queued on the UI thread.
        /// </summary>
        private async Task HiddenAppCloseWarningPopup()
        {
            await _uiThreadService.UpdateUIThreadAsync(() =>
            {
                _dialog?.Hide();
            });
        }

        /// <summary>
        /// A device connecting closes any dialog that is open on this page.
        /// </summary>
        private void OnDeviceConnectingEvent()
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                _dialog?.Hide();
            });
        }

        /// <summary>
        /// A device disconnecting also closes the open dialog, except when the
        /// disconnect-during-sync message is showing. That message is kept visible.
        /// </summary>
        private void OnDeviceDisconnectedEvent()
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (_popupType != OutlookSyncPopupType.DisconnectedWhenSyncing)
                {
                    _dialog?.Hide();
                }
            });
        }

        /// <summary>
        /// Blocking service callback for a conflicting item. It stores the conflict, navigates to
        /// SyncConflictPage, and then waits on the shared event. The user's choice is read from
        /// ConfirmResult only after UpdateDuplicationState releases the wait.
        /// </summary>
        private int OnDuplicationPopup(SyncConflictData info)
        {
            _syncDuplicationPopupService.UpdateConflictData(info);

            _navigationService.Navigate<SyncConflictPage>();

            // The flag is set before waiting, so that UpdateDuplicationState knows there is a
            // waiter to release.
            _bDuplicationPopup = true;
            duplicationPopupWaitEvent.WaitOne();

            // The value is read after the release. It reflects whatever the conflict page stored,
            // or the existing value if the wait was released by Uninitialize.
            return _syncDuplicationPopupService.ConfirmResult;
        }

        /// <summary>
        /// Releases one thread blocked in OnDuplicationPopup and clears the flag. If no popup is
        /// pending, it does nothing, so the event never stays signaled.
        /// </summary>
        public void UpdateDuplicationState()
        {
            if (_bDuplicationPopup == true)
            {
                duplicationPopupWaitEvent.Set();
                _bDuplicationPopup = false;
            }
        }

        /// <summary>
        /// The status argument is not read. Any settings report from the service hides the loading
        /// panel and enables the preference link.
        /// </summary>
        private void EnablePreferenceHyperlinkButton(SyncServiceUIStatus status)
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                EnableLoadingPanel = false;
                IsEnablePreferenceHyperlinkButton = true;
            });
        }

        /// <summary>
        /// Maps a result's store type to its label. Only the plain contact, calendar and task types
        /// have a label. Every other value, including the group types, returns an empty string.
        /// </summary>
        private string getStrDataType(int type)
        {
            string typeStr = "";
            if (type == (int)OulookDataStoreType.DS_OLCONTACT)
            {
                typeStr = "MSG_Phonebook".GetLocalized();
            }
            else if (type == (int)OulookDataStoreType.DS_OLCALENDAR)
            {
                typeStr = "MNU_Schedule1".GetLocalized();
            }
            else if (type == (int)OulookDataStoreType.DS_OLTASK)
            {
                typeStr = "MNU_TodoString".GetLocalized();
            }
            return typeStr;
        }

        /// <summary>
        /// Runs when the service reports saved settings. It rebuilds LastestSyncDesc from the
        /// current enable flags, which also updates IsEnableSyncButton.
        /// </summary>
        private void OnClickOKButton()
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                SyncServiceUIStatus status = _outlookSyncService.GetCurrentUIStatus();
                LastestSyncDesc = UpdateSyncDescription(status.contactItemInfo._bEnabled, status.calendarItemInfo._bEnabled, status.taskItemInfo._bEnabled);
            });
        }

        private string UpdateSyncDescription(bool bContactEnabled, bool bCalendarEnabled, bool bTaskeEnabled)
        {
            string strDataType = "";

            if (bContactEnabled)
            {
                strDataType = "MSG_Phonebook".GetLocalized() ?? "";
            }

            if (bCalendarEnabled)
            {
                if (strDataType.Length > 0) strDataType += ", ";
                strDataType += "MNU_Schedule1".GetLocalized();
            }

            if (bTaskeEnabled)
            {
                if (strDataType.Length > 0) strDataType += ", ";
                strDataType += "MNU_TodoString".GetLocalized();
            }

            // With nothing enabled, the "no sync item" sentence is returned and the sync button is
            // disabled. With at least one type enabled, the button is enabled.
            if (strDataType.Length == 0)
            {
                strDataType = string.Format(CultureInfo.CurrentCulture, "MSG_NoSyncItem".GetLocalized(), "MNU_Outlook".GetLocalized());
                IsEnableSyncButton = false;
            }
            else
            {
                strDataType = string.Format(CultureInfo.CurrentCulture, "MSG_Synchronization".GetLocalized(), "MNU_Outlook".GetLocalized(), strDataType);
                IsEnableSyncButton = true;
            }
            return strDataType;
        }

        /// <summary>
        /// Blocking service callback that asks the user how to proceed when a large deletion is
        /// detected. It shows a two-button dialog on the UI thread, waits for the answer on a local
        /// event, and returns the SyncTypeDecision as an int.
        /// </summary>
        private int OnMassDeletionPopup(OulookDataStoreType type, string strProvider)
        {
            string strDataType = "";
            if (type == OulookDataStoreType.DS_OLCONTACT || type == OulookDataStoreType.DS_OLCONTACTGRP)
            {
                strDataType = "MSG_Phonebook".GetLocalized();
            }
            else if (type == OulookDataStoreType.DS_OLCALENDAR || type == OulookDataStoreType.DS_OLCALENDARGRP)
            {
                strDataType = "MNU_Schedule1".GetLocalized();
            }
            else
            {
                strDataType = "MNU_TodoString".GetLocalized();
            }

            string strProviderName = "";
            string strOppositeProviderName = "";
            bool isBoth = false;
            // The provider string decides the wording. "PC Provider" names the PC side first.
            // "Device Provider" and "BOTH" name the device first, and "BOTH" also sets isBoth for
            // the dialog content. Any other string leaves both names empty.
            if (strProvider == "PC Provider")
            {
                strProviderName = "MNU_Outlook".GetLocalized();
                strOppositeProviderName = "MNU_Device".GetLocalized();
            }
            else if (strProvider == "Device Provider")
            {
                strProviderName = "MNU_Device".GetLocalized();
                strOppositeProviderName = "MNU_Outlook".GetLocalized();
            }
            else if (strProvider == "BOTH")
            {
                strProviderName = "MNU_Device".GetLocalized();
                strOppositeProviderName = "MNU_Outlook".GetLocalized();
                isBoth = true;
            }

            // This default also applies when the dialog is dismissed without pressing Action1.
            // Only the "continue" button maps to NORMAL.
            SyncTypeDecision selectedResult = SyncTypeDecision.SYNCTYPE_FORCEFULL;
            using AutoResetEvent massDeletionPopupWaitEvent = new AutoResetEvent(false);

            // The dialog runs on the UI thread while this thread waits. selectedResult is captured
            // by the lambda, so the write made there is what the method returns.
            _ = _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                CreateDialog(_xamlRoot);
                _dialog.Title = string.Format("MNU_SyncReset2".GetLocalized(), "MNU_Outlook".GetLocalized());
                _dialog.Content = new SyncMassDeletionDialog(isBoth, strProviderName, strDataType, strOppositeProviderName);

                _dialog.Action1ButtonText = "MNU_SyncContinue".GetLocalized();
                _dialog.Action2ButtonText = "MNU_SyncReset".GetLocalized();
                OneUIContentDialogResult result = await _dialog.ShowAsync();
                ReleaseDialog();
                // Action1 ("continue") goes on with the sync. Action2 ("reset") keeps FORCEFULL.
                if (result == OneUIContentDialogResult.Action1)
                {
                    selectedResult = SyncTypeDecision.SYNCTYPE_NORMAL;
                }
                // Set is called after the result is stored, so the waiting thread never reads
                // selectedResult before the user has answered.
                _ = massDeletionPopupWaitEvent.Set();
            });
            // Blocks until the dialog closes. The using declaration disposes the event when the
            // method returns, which is after the Set, because WaitOne returns only once the event
            // is signaled.
            massDeletionPopupWaitEvent.WaitOne();
            return (int)selectedResult;
        }

        /// <summary>
        /// Shows the popup that matches the service's request. In the shown code, ret is never
        /// changed from ContentDialogResult.None, so the value returned is not affected by the
        /// user's choice. Popup types without a case show nothing.
        /// </summary>
        private async Task<int> OnPopRequestHandler(PopupRequestInfo info)
        {
            ContentDialogResult ret = ContentDialogResult.None;
            OutlookSyncPopupType type = info.popupType;
            switch (type)
            {
                case OutlookSyncPopupType.OutlookNotInstalled:
                    // The loading panel is hidden and awaited first, so it is gone before the
                    // message is queued. The message is fire-and-forget, so BackToMain navigates
                    // away without waiting for the user to confirm.
                    await _uiThreadService.UpdateUIThreadAsync(() => { EnableLoadingPanel = false; });
                    ShowMessagePopup("MNU_Alert1".GetLocalized(), "MSG_SyncNotOutlook2".GetLocalized());
                    BackToMain();
                    break;
                // The popup type is stored so that OnSyncCompleted skips its summary and
                // OnDeviceDisconnectedEvent does not hide this message. RegisterHandlers resets it
                // to None.
                case OutlookSyncPopupType.DisconnectedWhenSyncing:
                    string error_message = String.Format("{0}\r\n{1}", "MSG_SyncFailByDisconnectMessage1".GetLocalized(), "MSG_SyncFailByDisconnectMessage2".GetLocalized());
                    // The close warning or any other open dialog is hidden before the disconnect
                    // message is shown, so the new dialog does not compete with it.
                    await HiddenAppCloseWarningPopup();
                    _popupType = type;
                    ShowMessagePopup("MNU_Notify".GetLocalized(), error_message);
                    break;
                // This case and the next two only show a single-button message. They change no
                // state.
                case OutlookSyncPopupType.DeviceRestoreState:
                    string message = "MSG_RestoreDataFromDeviceTryAgain1".GetLocalized();
                    ShowMessagePopup("MNU_Notice".GetLocalized(), message);
                    break;
                case OutlookSyncPopupType.OutlookFolderLoadFailed:
                    string message2 = String.Format("MSG_SyncOutlookFolderLoadFail2".GetLocalized(), "MNU_Outlook".GetLocalized());
                    ShowMessagePopup("MNU_Notice".GetLocalized(), message2);
                    break;
                case OutlookSyncPopupType.UndefinedError:
                    ShowMessagePopup("MNU_Notice".GetLocalized(), "error_undefined".GetLocalized());
                    break;
                case OutlookSyncPopupType.SelectionFolderGuide:
                    int type2 = info.intParam;
                    string noticeText = "MSG_CanSyncSelectAtLeastOneFolder".GetLocalized();
                    // intParam selects which type name is appended in parentheses. Any value other
                    // than contact, calendar or task leaves the generic text without a suffix.
                    switch (type2)
                    {
                        case (int)OulookDataStoreType.DS_OLCONTACT:
                            noticeText = noticeText + " (" + "MNU_Contact".GetLocalized() + ")";
                            break;
                        case (int)OulookDataStoreType.DS_OLCALENDAR:
                            noticeText = noticeText + " (" + "MNU_Schedule1".GetLocalized() + ")";
                            break;
                        case (int)OulookDataStoreType.DS_OLTASK:
                            noticeText = noticeText + " (" + "MNU_TodoString".GetLocalized() + ")";
                            break;
                        default:
                            break;
                    }
                    ShowMessagePopup("MNU_Notice".GetLocalized(), noticeText);
                    break;
            }
            return (int)ret;
        }

        /// <summary>
        /// Synchronous wrapper: it runs ShowNoticePoupAsync on the UI thread and blocks the caller
        /// on a local event until the dialog returns. It is used where the caller needs the answer
        /// before continuing, as ShowNoSelectedTargetFolder does.
        /// </summary>
        private ContentDialogResult ShowNoticePopup(string Title, string noticeText, string primaryButtonText, string secondaryButtonText)
        {
            ContentDialogResult result = ContentDialogResult.None;
            using AutoResetEvent popupWaitEvent = new AutoResetEvent(false);
            _ = _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                result = await ShowNoticePoupAsync(Title, noticeText, primaryButtonText, secondaryButtonText);
                // Set runs after result is assigned, so the blocked caller reads the final result.
                _ = popupWaitEvent.Set();
            });
            popupWaitEvent.WaitOne();
            return result;
        }

        /// <summary>
        /// Shows a two-button dialog and translates the control's result into ContentDialogResult.
        /// It must be called on the UI thread, as CancelSync and ShowNoticePopup do.
        /// </summary>
        private async Task<ContentDialogResult> ShowNoticePoupAsync(string Title, string noticeText, string primaryButtonText, string secondaryButtonText)
        {
            ContentDialogResult result = ContentDialogResult.None;
            CreateDialog(_xamlRoot);
            _dialog.Title = Title;
            _dialog.Content = noticeText;
            _dialog.Action1ButtonText = primaryButtonText;
            _dialog.Action2ButtonText = secondaryButtonText;
            OneUIContentDialogResult oneDialogRet = await _dialog.ShowAsync();
            ReleaseDialog();
            // Action1 maps to Primary and Action2 maps to Secondary. Anything else, such as the
            // dialog being hidden from elsewhere, keeps None.
            if (oneDialogRet == OneUIContentDialogResult.Action1)
            {
                result = ContentDialogResult.Primary;
            }
            if (oneDialogRet == OneUIContentDialogResult.Action2)
            {
                result = ContentDialogResult.Secondary;
            }
            return result;
        }

        /// <summary>
        /// Fire-and-forget single-button message. Callers continue immediately and cannot learn
        /// when it was dismissed.
        /// </summary>
        private void ShowMessagePopup(string Title, string noticeText)
        {
            _ = _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                CreateDialog(_xamlRoot);
                _dialog.Title = Title;
                _dialog.Content = noticeText;
                _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                // Action2 and Action3 texts are blanked explicitly, so buttons set by an earlier
                // dialog do not carry over if the dialog object is reused.
                _dialog.Action2ButtonText = "";
                _dialog.Action3ButtonText = "";
                await _dialog.ShowAsync();

                ReleaseDialog();
            });
        }

        /// <summary>
        /// Alert with Confirm and Close buttons that blocks until it is answered. It returns the
        /// ContentDialogResult as an int: Primary, Secondary or None.
        /// </summary>
        private int ShowAlertNoticePopup(string noticeText)
        {
            return (int)ShowNoticePopup("MNU_Alert1".GetLocalized(), noticeText, "MNU_Confirm".GetLocalized(), "MNU_SSPC_Close".GetLocalized());
        }

        /// <summary>
        /// Returns true when the caller may go ahead. That is the case when no sync is running, or
        /// when the user confirms cancellation. Answering No returns false and the sync continues.
        /// </summary>
        public async Task<bool> CancelSync()
        {
            if (SyncMode != SYNC_STATUS_SYNCING)
            {
                return true;
            }
            bool ret = false;
            string title = string.Format("MSG_SyncCancel2".GetLocalized(), "MNU_Outlook".GetLocalized());
            string noticeText = string.Format("MSG_SyncCancelWarning2".GetLocalized(), "MNU_Outlook".GetLocalized());
            // The sync is held while the confirmation is open and resumed right after. On Yes, the
            // cancel is therefore issued against a sync that has been resumed.
            _outlookSyncService.HoldOutlookSync(true);
            ContentDialogResult result = await ShowNoticePoupAsync(title, noticeText, "MNU_Yes".GetLocalized(), "MNU_No".GetLocalized());
            _outlookSyncService.HoldOutlookSync(false);

            if (result == ContentDialogResult.Primary)
            {
                _outlookSyncService.CancelOutlookSync();
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Turns a folder-load failure into an error message. A message that contains "(" is shown
        /// as it is. Otherwise errorCode selects localized text. One code shows nothing, and
        /// unlisted codes get the generic folder-load failure text.
        /// </summary>
        private void OnGetOutlookFolderFailedEvent(int errorCode, string errorMessage)
        {
            if (errorMessage.IndexOf("(") == -1)
            {
                // For the ko-KR culture, the three access and profile messages replace the
                // localized "MNU_Outlook1" text with the localized "Outlook" text before they are
                // shown.
                bool isKr = Thread.CurrentThread.CurrentCulture.Name == "ko-KR";

                if (errorCode == -2147155166)
                {
                    string message = "MSG_CannotAccessOutlookExcuteRight".GetLocalized() + "\n" + "MSG_RetryOutlookWithAdminRight".GetLocalized();
                    if (isKr)
                    {
                        message = message.Replace("MNU_Outlook1".GetLocalized(), "Outlook".GetLocalized());
                    }
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
                else if (errorCode == -2147155167)
                {
                    string message = "MSG_CannotAccessOutlookExcuteRight".GetLocalized() + "\n" + "MSG_RetryKiesAdminAccount".GetLocalized();
                    if (isKr)
                    {
                        message = message.Replace("MNU_Outlook1".GetLocalized(), "Outlook".GetLocalized());
                    }
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
                else if (errorCode == -2147155165)
                {
                    string message = "MSG_CannotProfileSettingOutlook".GetLocalized();
                    if (isKr)
                    {
                        message = message.Replace("MNU_Outlook1".GetLocalized(), "Outlook".GetLocalized());
                    }
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
                else if (errorCode == -2147155159)
                {
                    string message = "MSG_RestoreDataFromDeviceTryAgain1".GetLocalized();
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);

                }
                else if (errorCode == -2147155157)
                {
                    // For these two codes, errorMessage is passed as a format argument, so the
                    // service's text appears inside the localized message.
                    string message = string.Format("MSG_GroupNameLengthExceeds".GetLocalized(), errorMessage, "MNU_Outlook".GetLocalized(), "255");
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
                else if (errorCode == -2147155156)
                {
                    string message = string.Format("MSG_CalendarFolderNameDuplicate".GetLocalized(), "MNU_Outlook".GetLocalized(), errorMessage);
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
                else if (errorCode != -2147155158)
                {
                    // Reached for any code not matched above, except the one excluded by this
                    // condition, which produces no popup at all.
                    string message = String.Format("MSG_SyncOutlookFolderLoadFail2".GetLocalized(), "MNU_Outlook".GetLocalized());
                    ShowMessagePopup("MNU_Error".GetLocalized(), message);
                }
            }
            else ShowMessagePopup("MNU_Error".GetLocalized(), errorMessage);
        }

        /// <summary>
        /// Leaves the sync flow. It sets the mode back to READY, tells the service the sync is
        /// complete, and then navigates to BackupAndRestorePage.
        /// </summary>
        public void BackToMain()
        {
            ChangeSyncStatus(SYNC_STATUS_READY);
            _outlookSyncService.CompleteOutlookSync();
            NavigateToPage(typeof(BackupAndRestorePage));
        }

    }
}
