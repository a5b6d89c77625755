/*
 * Backs the preferences page: it saves or discards settings and then picks the next page from the
 * current device state. Initialize refreshes the firmware pre-download list only when the firmware
 * service reports itself available. Uninitialize hides a dialog that is still open before the base
 * teardown runs. SaveSetting is reached directly or through the OK-button dialog. Cancel first
 * checks a list of connection errors and then falls back to a second switch over the remaining
 * states.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Services;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Device;
using System;
using System.Threading.Tasks;
using Windows.Networking;


namespace SmartSwitchApp.ViewModels
{
    public class PreferencesShellPageViewModel : ScopedViewModel
    {

        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IPreferenceService _preferenceInformation;
        private readonly IFUSService _fusService;
        private readonly IUIThreadService _uiThreadService;
        private bool _isFUSServiceAvailable;
        

        public PreferencesShellPageViewModel(IBnRService bnrService, IDeviceManager deviceManager, INavigationService navigationService, IPreferenceService preferenceInformation, IFUSService fusService, IUIThreadService threadService)
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _preferenceInformation = preferenceInformation;
            _fusService = fusService;
            _uiThreadService = threadService;

            InitializeBase();
        }

        protected override void Initialize()
        {
            // Kept for binding and used as the gate for the pre-download list update just below.
            IsFUSServiceAvailable = _fusService.IsFUSServiceAvailable();
            if(IsFUSServiceAvailable)
            {
                _preferenceInformation.UpdateFUSPredownloadList(); //predownload list 체크
            }
            // Base initialization runs after the firmware-specific steps.
            base.Initialize();
        }

        protected override void Uninitialize()
        {
            // The dialog is a UI element, so hiding is queued to the UI thread; the null check
            // skips this when no dialog was created.
            if (_dialog != null)
            {
                //Tell some dialogs to close
                _uiThreadService.UpdateUIThread(new DispatcherQueueHandler(() =>
                {
                    _dialog.Hide();
                }));
            }
            base.Uninitialize();
        }

        public void ChangeFrame(Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }
        
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        public DeviceEvent GetDeviceStatus()
        {
            return _deviceManager.GetDeviceStatus();
        }

        
        /// <summary>
        /// Saving comes first, so settings are stored whichever page follows: the
        /// backup-and-restore page when the device is AllReady, otherwise the welcome page.
        /// </summary>
        public void SaveSetting() // 설정페이지에서 저장버튼 클릭시 호출
        {
            _preferenceInformation.SavePreferenceSetting(); //저장하기
            if (GetDeviceStatus() == DeviceEvent.AllReady)
                NavigateToPage(typeof(BackupAndRestorePage));
            else
                NavigateToPage(typeof(WelcomePage));
        }

        /// <summary>
        /// Leaves without saving. States listed in Cancel_ConnectingErrors are handled first; e.g.
        /// Locked goes to ConnectingErrorPage and returns before the switch. SSM_Run_Fail is not on
        /// that list, so it reaches ConnectionFailedPage.
        /// </summary>
        public void Cancel()    // Cancel버튼 클릭시
        {
            var deviceStatus = GetDeviceStatus();
            if (Cancel_ConnectingErrors(deviceStatus))
                return;

            switch (deviceStatus)
            {
                case DeviceEvent.AllReady:
                    NavigateToPage(typeof(BackupAndRestorePage));
                    break;
                case DeviceEvent.SSM_NeedPermission:
                case DeviceEvent.ErrorDriverNotFound:
                case DeviceEvent.SSM_Run_Fail:
                    // The device state is passed as the navigation parameter, so the target page
                    // receives the exact failure.
                    NavigateToPage(typeof(ConnectionFailedPage), deviceStatus);
                    break;
                default:
                    NavigateToPage(typeof(WelcomePage));
                    break;
            }
        }
        
        /// <summary>
        /// For any listed state it navigates to ConnectingErrorPage with the status as parameter
        /// and returns true. For any other state it navigates nowhere and returns false, leaving
        /// the choice to the caller.
        /// </summary>
        private bool Cancel_ConnectingErrors(DeviceEvent status)
        {
            bool IsError = true;
            switch (status)
            {
                case DeviceEvent.Locked:
                case DeviceEvent.MTPLocked:
                case DeviceEvent.ErrorPtp:
                case DeviceEvent.ErrorEmergencyMode:
                case DeviceEvent.ErrorKNOXMode:
                case DeviceEvent.ErrorMultiDevice:
                case DeviceEvent.ErrorStorageFull:
                case DeviceEvent.ErrorNotOwner:
                case DeviceEvent.SSM_WaitingConnection:
                case DeviceEvent.Error:
                case DeviceEvent.ErrorUltraSavingMode:
                case DeviceEvent.SSM_KIDSMODE:
                case DeviceEvent.Error_VWZ_Charging:
                case DeviceEvent.SSM_CANT_GET_MEMORY_INFO:
                case DeviceEvent.SSM_Connecting_busy:
                case DeviceEvent.ErrorKTNotOwner:
                case DeviceEvent.ErrorNotSupport:
                case DeviceEvent.SSM_DEX:
                case DeviceEvent.ErrorNoResponse:
                    NavigateToPage(typeof(ConnectingErrorPage), status);
                    break;
                default:
                    IsError = false;
                    break;
            }
            return IsError;
        }

        #region EVENT, 커스텀 이벤트 핸들러
        private void OnDeviceConnectingEvent()
        {
        }
        private void OnDeviceAllReadyEvent()
        {
        }
        #endregion

        #region UIPopup
        //OK버튼 클릭 시
        public async Task ShowPopupForOKButtonClick(XamlRoot root)
        {
            CreateDialog(root);
            _dialog.Title = ResourceExtensions.GetLocalized("MNU_Setting");
            _dialog.Content = ResourceExtensions.GetLocalized("MSG_SaveSettings2");
            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("FUS_MNU_Confirm");

            // The dialog result isn't read: once ShowAsync completes, the dialog is released and
            // SaveSetting runs, so settings are saved however the dialog is closed.
            await _dialog.ShowAsync();
            ReleaseDialog();

            SaveSetting();
        }
        #endregion

        /// <summary>
        /// Set only in Initialize; nothing in this class refreshes it later.
        /// </summary>
        public bool IsFUSServiceAvailable { get => _isFUSServiceAvailable; set => SetProperty(ref _isFUSServiceAvailable, value); }
    }
}
