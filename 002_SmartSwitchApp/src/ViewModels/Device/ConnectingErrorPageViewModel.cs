/*
 * Turns a device connection-error event into the title, subtitle, illustration, warning text,
 * hyperlink text, visibility flags and loading-icon state that an error page binds to. Initialize
 * writes generic connection-failed defaults. DeviceErrorState overwrites some of them for each
 * DeviceEvent and records the event, so HyperLinkButtonState can return it later. Both methods
 * write backing fields directly, bypassing the SetProperty setters, and a value that a case does
 * not assign keeps whatever Initialize or an earlier call left. The class also offers a network
 * check, pass-through navigation and a one-button notice dialog, and hides an open dialog on the
 * UI thread when the scope ends.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ConnectingErrorPageViewModel : ScopedViewModel
    {
        #region Constructor

        public ConnectingErrorPageViewModel(
            INavigationService navigationService,
            IEtcService etcService,
            IUIThreadService uiThreadService)
        {
            _navigationService = navigationService;
            _etcService = etcService;
            _uiThreadService = uiThreadService;

            InitializeBase();
        }

        #endregion

        #region Methods

        protected override void Initialize()
        {
            // The defaults describe a plain connection failure, with the warning text, support
            // hyperlink and bottom information all shown and no loading icon. Fields are assigned
            // without SetProperty, so nothing here raises a change notification.
            _connectingErrorPageTitle = "IDS_DEVICE_CONNECTION_FAILED".GetLocalized();
            _connectingErrorPageSubTitle = "MSG_ConnectionRetry1".GetLocalized();
            // The as cast yields null instead of throwing when the resource is not an
            // SvgImageSource.
            _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
            
            _isLoadingIcon = false;

            _connectingErrorWarningText = "MSG_DeviceRecoveryDesc2".GetLocalized();
            _connectingErrorWarningVisibility = true;
            _connectingErrorHyberLinkText = "MNU_CheckSupportedDevice".GetLocalized();
            _connectingErrorHyberLinkVisibility = true;
            _isShowContentBottomInformations = true;
            // HyperLinkButtonState reports None until DeviceErrorState records a real event.
            _state = DeviceEvent.None;
        }

        protected override void Uninitialize()
        {
            // Hide is posted through the UI-thread service instead of being called directly, so
            // the dialog is touched on the UI thread whatever thread calls Uninitialize.
            if (_dialog != null)
            {
                _uiThreadService.UpdateUIThread(new DispatcherQueueHandler(() =>
                {
                    _dialog.Hide();
                }));
            }
            base.Uninitialize();
        }

        /// <summary>
        /// Pass-through to the shared service; the result is not cached.
        /// </summary>
        public bool IsNetWorkConnectionCheck()
        {
            return _etcService.IsNetWorkConnectionCheck();
        }

        /// <summary>
        /// Only the fields named in the matching case change. For example, after ErrorKTNotOwner
        /// hides the bottom information, a later ErrorStorageFull leaves it hidden, because only
        /// Initialize turns it back on.
        /// </summary>
        public void DeviceErrorState(DeviceEvent state)
        {
            // Recorded before the switch, so even an event that reaches the default branch is what
            // HyperLinkButtonState later returns.
            _state = state;
            switch (state)
            {
                // Both events share one unsupported-connection message; the subtitle is a
                // formatted first line, then a CRLF, then a second instruction line.
                case DeviceEvent.ErrorNotSupport:                    // unsupported
                case DeviceEvent.ErrorPtp:
                    _connectingErrorPageTitle = "MSG_UnsupportedUSB2".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MNU_UnsupportedConnectionMode".GetLocalized(),"MNU_SmartSwitch".GetLocalized());
                    _connectingErrorPageSubTitle = _connectingErrorPageSubTitle + "\r\n" + "MNU_ChangeConnectionMode".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
                    break;

                case DeviceEvent.ErrorEmergencyMode:                         // emergency mode
                    _connectingErrorPageTitle = "MSG_ErrorEmergencyMode3".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MSG_ErrorEmergencyMode".GetLocalized(), "MNU_SmartSwitch".GetLocalized());
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingEmergencyMode"] as SvgImageSource;
                    break;

                case DeviceEvent.ErrorKNOXMode:                              // mdm
                    _connectingErrorPageTitle = "MSG_SecurityPolicyConnect".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_SecurityPolicyConnect1".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingKnox"] as SvgImageSource;
                    break;

                case DeviceEvent.SSM_KIDSMODE:                                     // kids
                    _connectingErrorPageTitle = "MSG_KidsModeOn".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_TurnOffKidsMode".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingKidsMode"] as SvgImageSource;
                    break;

                case DeviceEvent.ErrorMultiDevice:                                // multi - session
                    _connectingErrorPageTitle = "MSG_MultiDeviceConnectionAlert".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_ConnectToKiesOnlyOneDevice1".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingMultiple"] as SvgImageSource;
                    break;

                case DeviceEvent.ErrorStorageFull:                                  // memory full
                    _connectingErrorPageTitle = "MSG_StorageFull1".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_FreeUpDeviceStorage".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["DownloadFailed"] as SvgImageSource;
                    break;

                // Same title and subtitle as the first part of ErrorKTNotOwner, but nothing is
                // hidden and a different illustration is used.
                case DeviceEvent.ErrorNotOwner:
                    _connectingErrorPageTitle = "MSG_NotAuthUser1".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MSG_NotAuthUser".GetLocalized(),"MNU_SmartSwitch".GetLocalized());
                    _connectingErrorPageImageSource = App.Current.Resources["DownloadFailed"] as SvgImageSource;
                    break;

                case DeviceEvent.SSM_DEX:                                 // DeX mode
                    // Unlike the other cases, these are literal English strings rather than
                    // localization keys, so they are shown untranslated.
                    _connectingErrorPageTitle = "Samsung DeX mode on";
                    _connectingErrorPageSubTitle = "Turn off Samsung DeX mode to start Smart Switch Mobile.";
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingDex"] as SvgImageSource;
                    break;

                case DeviceEvent.ErrorNoResponse:                    // CONNECTION_ISSUE_RETRY_UI_REQUEST_EVENT
                    _connectingErrorPageTitle = "IDS_DEVICE_CONNECTION_FAILED".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_DisconnectAndTryAgain".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
                    break;

                case DeviceEvent.SSM_Connecting_busy:                                     // SSM_IS_BUSY
                    // The only case that turns the loading icon on; the title carries both lines
                    // and the subtitle is emptied. Only Initialize sets _isLoadingIcon back to
                    // false, so the icon stays on through any later event.
                    _connectingErrorPageTitle = "MSG_SSMBusy".GetLocalized() + "\r\n" + "MSG_Wait4SSMBusy".GetLocalized();
                    _connectingErrorPageSubTitle = "";
                    _connectingErrorPageImageSource = App.Current.Resources["SmmDownloadInprocess"] as SvgImageSource;
                    _isLoadingIcon = true;
                    break;

                case DeviceEvent.Locked:                                // locked
                    _connectingErrorPageTitle = "MSG_ConnectedDeviceLocked1".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_ConnectedDeviceLocked".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingLocked"] as SvgImageSource;
                    break;

                case DeviceEvent.MTPLocked:                            // MTPLOCKED
                    _connectingErrorPageTitle = "MSG_DeviceLocked_MTPLOCKED".GetLocalized();
                    // The subtitle is built in two steps: the first message with a trailing CRLF,
                    // then the second message appended.
                    _connectingErrorPageSubTitle = "MSG_NotAllowedTransferToUSBDesc1".GetLocalized()+"\r\n";
                    _connectingErrorPageSubTitle += "MSG_NotAllowedTransferToUSBDesc3".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingLockedNotAllowed"] as SvgImageSource;
                    break;

                // Appends a two-phone line to the not-owner subtitle, replaces the hyperlink text,
                // and hides both the hyperlink and the bottom information.
                case DeviceEvent.ErrorKTNotOwner:
                    _connectingErrorPageTitle = "MSG_NotAuthUser1".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MSG_NotAuthUser".GetLocalized(), "MNU_SmartSwitch".GetLocalized())+"\r\n";
                    _connectingErrorPageSubTitle += "MSG_TwoPhoneMode".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
                    _connectingErrorHyberLinkText = "MNU_TwoPhoneGuideLink".GetLocalized();
                    _connectingErrorHyberLinkVisibility = false;
                    _isShowContentBottomInformations = false;
                    break;

                // The warning text is replaced with a formatted ultra-saving message but hidden,
                // along with the bottom information; the hyperlink keeps its current state.
                case DeviceEvent.ErrorUltraSavingMode:                             // Ultrasaving mode
                    _connectingErrorPageTitle = "MSG_UltraSavingMode1".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MSG_ErrorEmergencyMode1".GetLocalized(), "MNU_NoramlMode".GetLocalized());
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingOnUltrasavingMode"] as SvgImageSource;
                    _connectingErrorWarningText = String.Format("MSG_ErrorUltraMode".GetLocalized(), "MNU_SmartSwitch".GetLocalized());
                    _connectingErrorWarningVisibility = false;
                    _isShowContentBottomInformations = false;
                    break;

                // Restores the warning and hyperlink texts to their Initialize values while hiding
                // them and the bottom information.
                case DeviceEvent.SSM_CANT_GET_MEMORY_INFO:
                    _connectingErrorPageTitle = "MNU_NotSupportedDevice1".GetLocalized();
                    _connectingErrorPageSubTitle = String.Format("MSG_NotSupportDevice2".GetLocalized(), "MNU_SmartSwitch".GetLocalized());
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
                    _connectingErrorWarningText = "MSG_DeviceRecoveryDesc2".GetLocalized();
                    _connectingErrorWarningVisibility = false;
                    _connectingErrorHyberLinkText = "MNU_CheckSupportedDevice".GetLocalized();
                    _connectingErrorHyberLinkVisibility = false;
                    _isShowContentBottomInformations = false;
                    break;

                case DeviceEvent.SSM_WaitingConnection:
                    _connectingErrorPageTitle = "MSG_WaitingConnection".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_WaitingConnection1".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingLockedNotAllowed"] as SvgImageSource;
                    break;

                case DeviceEvent.Error_VWZ_Charging:
                    _connectingErrorPageTitle = "IDS_DEVICE_CONNECTION_FAILED".GetLocalized();
                    _connectingErrorPageSubTitle = "MSG_DeviceConnectionFailNotice".GetLocalized();
                    _connectingErrorPageImageSource = App.Current.Resources["ConnectingFailed"] as SvgImageSource;
                    break;

                // Only the subtitle changes, so the title and illustration stay as Initialize or
                // an earlier event set them.
                case DeviceEvent.Error:
                    _connectingErrorPageSubTitle = "MSG_ConnectionTimeout".GetLocalized() + " " + "MSG_ConnectionRetry".GetLocalized();
                    break;

                // Unlisted events change nothing except _state.
                default:
                    break;
            }
        }

        #region property
        /// <summary>
        /// Title, subtitle and image have private setters, so outside code changes them only
        /// through Initialize and DeviceErrorState.
        /// </summary>
        private String _connectingErrorPageTitle;
        public String ConnectingErrorPageTitle
        {
            get => _connectingErrorPageTitle;
            private set => SetProperty(ref _connectingErrorPageTitle, value);
        }

        private String _connectingErrorPageSubTitle;

        public String ConnectingErrorPageSubTitle
        {
            get => _connectingErrorPageSubTitle;
            private set => SetProperty(ref _connectingErrorPageSubTitle, value);
        }

        private SvgImageSource _connectingErrorPageImageSource;
        public SvgImageSource ConnectingErrorPageImageSource
        {
            get => _connectingErrorPageImageSource;
            private set => SetProperty(ref _connectingErrorPageImageSource, value);
        }

        private readonly INavigationService _navigationService;
        private readonly IEtcService _etcService;
        private readonly IUIThreadService _uiThreadService;
        /// <summary>
        /// Shown by Initialize and hidden by three error cases; the public setter lets other code
        /// change it as well.
        /// </summary>
        private bool _isShowContentBottomInformations;
        public bool IsShowContentBottomInformations
        {
            get => _isShowContentBottomInformations;
            set => SetProperty(ref _isShowContentBottomInformations, value);
        }

        private bool _connectingErrorWarningVisibility;

        public bool ConnectingErrorWarningVisibility
        {
            get => _connectingErrorWarningVisibility;
            set => SetProperty(ref _connectingErrorWarningVisibility, value);
        }

        private String _connectingErrorWarningText;
        public String ConnectingErrorWarningText
        {
            get => _connectingErrorWarningText;
            set => SetProperty(ref _connectingErrorWarningText, value);
        }

        private String _connectingErrorHyberLinkText;
        public String ConnectingErrorHyberLinkText
        {
            get => _connectingErrorHyberLinkText;
            set => SetProperty(ref _connectingErrorHyberLinkText, value);
        }

        private bool _connectingErrorHyberLinkVisibility;
        public bool ConnectingErrorHyberLinkVisibility
        {
            get => _connectingErrorHyberLinkVisibility;
            set => SetProperty(ref _connectingErrorHyberLinkVisibility, value);
        }

        /// <summary>
        /// Set to true only by the busy case and reset only by Initialize.
        /// </summary>
        private bool _isLoadingIcon;
        public bool IsLoadingIcon
        {
            get => _isLoadingIcon;
            set => SetProperty(ref _isLoadingIcon, value);
        }

        /// <summary>
        /// The last event passed to DeviceErrorState, or None after Initialize.
        /// </summary>
        private DeviceEvent _state;

        public void NavigateToPage(Type page, object parameter = null)
        {
            // The page type and optional parameter are forwarded unchanged to the navigation
            // service.
            _navigationService.NavigateToType(page, parameter );
        }

        #endregion

        /// <summary>
        /// Returns the event stored by DeviceErrorState, or None if that method has not run since
        /// Initialize.
        /// </summary>
        public DeviceEvent HyperLinkButtonState()
        {
            return _state;
        }

        /// <summary>
        /// Single-button notice: the dialog is awaited until it closes and then released, and its
        /// result is ignored because Confirm is the only action.
        /// </summary>
        public async Task ShowPopupForConnectingError(XamlRoot root)
        {
            CreateDialog(root, DialogWidthSizeEnum.Medium);

            _dialog!.Title = "MNU_Notify".GetLocalized();
            _dialog.Content = "MSG_WebSyncLoginConnectFailRetry".GetLocalized();
            _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();

            await _dialog.ShowAsync();
            ReleaseDialog();
        }
        #endregion
    }
}
