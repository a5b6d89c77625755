/*
 * Drives the device shell page: it tracks whether a device is connected, which emergency-recovery
 * label to show and whether firmware-update features may be offered. It also opens dialogs for
 * notices and firmware-service messages. Device, notice and firmware-service events come from the
 * injected services. Each handler that changes bound properties or shows a dialog hands that work
 * to the UI thread through IUIThreadService. Firmware-service events are subscribed in the
 * constructor and the device and notice events in RegisterHandlers, and UnregisterHandlers
 * detaches both sets.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Windows.ApplicationModel.Resources;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Services;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Device.Dialogs;
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.System;
using DispatcherQueueHandler = Microsoft.UI.Dispatching.DispatcherQueueHandler;

namespace SmartSwitchApp.ViewModels
{
    public class DeviceShellPageViewModel : TransientViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IEtcService _etcService;
        private readonly IUIThreadService _uiThreadService;
        private readonly IDeviceManager _deviceManager;
        private readonly IFUSService _fusService;

        private bool _isDeviceConnected;
        private string _productCode;
        private string _stringCheckUpdate;
        private bool _isFUSServiceAvailable;
        /// <summary>
        /// Target of NavigateToPagePrevious, set by callers; WelcomePage is the default and is also
        /// used when this is set to null.
        /// </summary>
        public Type PreviousPage { get; set; } = typeof(WelcomePage);
        private bool _isOptionsButtonVisible;

        public DeviceShellPageViewModel(INavigationService navigationService, IEtcService etcService, IUIThreadService uiThreadService, 
            IDeviceManager deviceManager, IFUSService fusService)
        {
            _navigationService = navigationService;
            _etcService = etcService;
            _uiThreadService = uiThreadService;
            _deviceManager = deviceManager;
            _fusService = fusService;

            // Attached here rather than in RegisterHandlers, yet detached in UnregisterHandlers
            // together with the other handlers.
            _fusService.OnFUSModuleLoadedEvent += OnFUSModuleLoadedEvent;
            _fusService.OnPopupRequestEvent += OnFUSPopupEvent;

            InitializeBase();
        }

        protected override void Initialize()
        {
            // Only AllReady counts as connected; every other state, including ones partway through
            // connecting, shows as disconnected.
            IsDeviceConnected = _deviceManager.GetDeviceStatus() == DeviceEvent.AllReady;
            // Default label; the alternate one is chosen only in OnDeviceConnectedEvent.
            StringCheckUpdate = ResourceExtensions.GetLocalized("MNU_EmergencyRecoveryFirmWare");
            IsFUSServiceAvailable = _fusService.IsFUSServiceAvailable();
        }

        protected override void RegisterHandlers()
        {
            _etcService.OnLoadNoticeEvent += OnLoadNoticeEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
            _deviceManager.OnDeviceAllReadyEvent += OnDeviceConnectedEvent;
        }

        protected override void UnregisterHandlers()
        {
            _deviceManager.OnDeviceAllReadyEvent -= OnDeviceConnectedEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;

            _etcService.OnLoadNoticeEvent -= OnLoadNoticeEvent;

            _fusService.OnPopupRequestEvent -= OnFUSPopupEvent;
            _fusService.OnFUSModuleLoadedEvent -= OnFUSModuleLoadedEvent;
        }

        public void ChangeFrame(Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }

        public void NavigateToPage(Type page)
        {
            _navigationService.NavigateToType(page);
        }

        public void GotoDeviceInformationPage()
        {
            _navigationService.Navigate<DeviceInformationShellPage>();
        }

        /// <summary>
        /// Blocks the calling thread, re-reading the status every 100 ms until it is None,
        /// Disconnected or AllReady, so any other state delays the notice. After that, only an
        /// SSPCVersionInfo payload opens the notice dialog; any other object is ignored.
        /// </summary>
        protected virtual void OnLoadNoticeEvent(object obj)
        {
            var status = _deviceManager.GetDeviceStatus();
            while (status != DeviceEvent.None && status != DeviceEvent.Disconnected && status != DeviceEvent.AllReady)
            {
                Thread.Sleep(100);
                status = _deviceManager.GetDeviceStatus();
            }

            if(obj is SSPCVersionInfo)
            {
                //Download Notice
                var eventVersion = (SSPCVersionInfo)obj;
                // The dialog is created, shown and released inside the UI-thread callback;
                // ReleaseDialog runs only after ShowAsync completes, that is, once the dialog is
                // closed.
                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
                {
                    CreateDialog(_xamlRoot);
                    _dialog.Title = string.Format(ResourceExtensions.GetLocalized("MNU_SmartswitchNotice"), ResourceExtensions.GetLocalized("MNU_SmartSwitch"));
                    _dialog.Content = new NoticeDialog(eventVersion.NoticePath);
                    _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("FUS_MNU_Confirm");

                    await _dialog.ShowAsync();
                    ReleaseDialog();
                }));
            }
        }

        /// <summary>
        /// Launches default browser to show privacy policy.
        /// </summary>
        public void ShowPrivacyNotice()
        {
            _fusService?.ShowPrivacyPolicy();    // Launches default browser to show privacy.
        }

        public void GetNotice()
        {
            // Runs on a thread-pool task, so the caller returns at once without waiting for the
            // notice request.
            Task.Run(() => { _etcService.GetNotice(false); });
        }

        /// <summary>
        /// Checks network connection.
        /// False if it is not connected.
        /// </summary>
        public bool IsNetWorkConnectionCheck()
        {
            return _etcService.IsNetWorkConnectionCheck();
        }

        /// <summary>
        /// Starts emergency recovery and initialization.
        /// </summary>
        public void EmergencyRecoveryNInitialization()
        {            
            _fusService?.StartEmergencyRecoveryNInitialization();
        }

        /// <summary>
        /// Handles the AllReady event; all property changes are queued to the UI thread.
        /// </summary>
        private void OnDeviceConnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
            {
                IsDeviceConnected = true;
                ProductCode = _deviceManager.GetProductCode();
                // The product codes VZW and VPP switch to the alternate recovery label; every
                // other code, null included, gets the default one.
                if (ProductCode == "VZW" || ProductCode == "VPP")
                {
                    StringCheckUpdate = ResourceExtensions.GetLocalized("MNU_EmergencyRecoveryFirmWare2");
                }
                else
                {
                    StringCheckUpdate = ResourceExtensions.GetLocalized("MNU_EmergencyRecoveryFirmWare");
                }
            }));
        }

        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
            {
                IsDeviceConnected = false;
                StringCheckUpdate = ResourceExtensions.GetLocalized("MNU_EmergencyRecoveryFirmWare");
                // Hides a dialog still open when the device goes away; the null-conditional call
                // skips this when none exists.
                _dialog?.Hide();
            }));
        }

        /// <summary>
        /// The dialog is configured on the calling thread, and only ShowAsync and ReleaseDialog are
        /// queued to the UI thread.
        /// </summary>
        public void ShowNoInternetPopup()
        {
            CreateDialog(_xamlRoot);
            _dialog.Title = ResourceExtensions.GetLocalized("MNU_SmartSwitch");
            _dialog.Content = ResourceExtensions.GetLocalized("MSG_WebSyncLoginConnectFailRetry");
            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");

            _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
            {
                await _dialog.ShowAsync();
                ReleaseDialog();
            }));
        }

        public bool IsNeedUSBDriver()
        {
            return USBDriverHelper.IsNeedInstallUSBDriver();
        }

        /// <summary>
        /// Handles two popup types from the firmware service; any other type is ignored. For
        /// FUS_OTHER_TASK_NOTICE, arg names the busy task: 1, 2 and 3 pick the backup, recovery and
        /// Outlook labels, and any other value leaves the label empty, so the message ends in empty
        /// parentheses.
        /// </summary>
        private void OnFUSPopupEvent(FUSTypesForUI type, int arg, string strarg)
        {
            if (type == FUSTypesForUI.FUS_OTHER_TASK_NOTICE)
            {                
                string str = "";
                switch (arg)
                {
                    case 1:
                        str = ResourceExtensions.GetLocalized("MNU_Backup");
                        break;
                    case 2:
                        str = ResourceExtensions.GetLocalized("MNU_Recovery");
                        break;
                    case 3:
                        str = ResourceExtensions.GetLocalized("MNU_Outlook");
                        break;
                }

                String strMessage = ResourceExtensions.GetLocalized("MSG_SSMBusy");
                String text = String.Format("{0} ({1})", strMessage, str);

                CreateDialog(_xamlRoot);
                _dialog.Title = ResourceExtensions.GetLocalized("MNU_Alert1");
                // The body is strarg, a line break, then the busy message with its task label;
                // e.g. arg 1 gives strarg on the first line and the busy message followed by the
                // backup label in parentheses on the second.
                _dialog.Content = String.Format("{0}\r\n{1}", strarg, text);
                _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");

                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
                {
                    await _dialog.ShowAsync();
                    ReleaseDialog();
                }));
            }
            else if(type == FUSTypesForUI.FUS_OBEXTEST_RESPONSE)
            {
                // For FUS_OBEXTEST_RESPONSE the service's text is shown unchanged as the dialog
                // body.
                var popupUserData = strarg;

                CreateDialog(_xamlRoot);
                _dialog.Title = ResourceExtensions.GetLocalized("MNU_Notify");
                _dialog.Content = popupUserData;
                _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");

                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(async () =>
                {
                    await _dialog.ShowAsync();
                    ReleaseDialog();
                }));
            }
        }
        /// <summary>
        /// The firmware module can finish loading after construction, so availability is read again
        /// here, on the UI thread, instead of keeping the value from Initialize.
        /// </summary>
        private void OnFUSModuleLoadedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
            {
                IsFUSServiceAvailable = _fusService.IsFUSServiceAvailable();
            }));
        }

        public void NavigateToPagePrevious()
        {
            // A needed USB driver overrides PreviousPage: the options button is hidden and the
            // reinstall page is shown instead.
            if(IsNeedUSBDriver())
            {
                IsOptionsButtonVisible = false;
                NavigateToPage(typeof(ReinstallPage));
            }
            else
                NavigateToPage(PreviousPage ?? typeof(WelcomePage));
        }

        public bool IsDeviceConnected
        {
            get => _isDeviceConnected;
            set => SetProperty(ref _isDeviceConnected, value);
        }
        public string ProductCode
        {
            get => _productCode;
            set => SetProperty(ref _productCode, value);
        }
        public string StringCheckUpdate
        {
            get => _stringCheckUpdate;
            set => SetProperty(ref _stringCheckUpdate, value);
        }

        public bool IsFUSServiceAvailable
        {
            get
            {                
                // Worked out on each read: true only when the stored service flag is true and the
                // network check succeeds at that moment, so every binding read queries the
                // network. A network change alone never passes through SetProperty; only setting
                // the flag does.
                return _isFUSServiceAvailable && _etcService.IsNetWorkConnectionCheck();
            }
            // Stores only the service flag; the network part is never cached.
            set => SetProperty(ref _isFUSServiceAvailable, value);
        }

        public bool IsOptionsButtonVisible
        {
            get => _isOptionsButtonVisible;
            set => SetProperty(ref _isOptionsButtonVisible, value);
        }
    }
}
