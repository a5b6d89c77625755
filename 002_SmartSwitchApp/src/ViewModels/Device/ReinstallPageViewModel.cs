/*
 * Tracks whether the reinstall action should be enabled by listening to device manager events, and
 * updates the bound flag on the UI thread. The constructor subscribes three handlers and
 * Uninitialize removes them. A connecting event or a connecting error other than
 * ErrorDriverNotFound disables install, and a disconnect enables it. IsFirstUSBDriverInstall
 * copies a shared helper flag that ReinstallingPageViewModel clears after an installer exits.
 */
using Microsoft.UI.Dispatching;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System;
using static SmartSwitchApp.Helpers.ResourceExtensions;


namespace SmartSwitchApp.ViewModels.Device
{
    public class ReinstallPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IUIThreadService _uiThreadService;

        private bool _isEnableInstall;
        private bool _isFirstUSBDriverInstall;

        public ReinstallPageViewModel(IBnRService bnrService, IDeviceManager deviceManager, INavigationService navigationService, IUIThreadService uIThreadService)
        {
            _deviceManager = deviceManager;
            _deviceManager.OnDeviceConnectingEvent += OnDeviceConnectingEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
            _deviceManager.OnDeviceConnectingErrorEvent += OnDeviceConnectingErrorEvent;

            _navigationService = navigationService;
            _uiThreadService = uIThreadService;

            InitializeBase();

            // Read once at construction, so a later change to the helper flag does not reach this
            // instance.
            IsFirstUSBDriverInstall = USBDriverHelper.IsFirstUSBDriverInstall;

        }
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        protected override void Initialize()
        {
        }

        protected override void Uninitialize()
        {
            _deviceManager.OnDeviceConnectingEvent -= OnDeviceConnectingEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
            _deviceManager.OnDeviceConnectingErrorEvent -= OnDeviceConnectingErrorEvent;

            base.Uninitialize();
        }

        /// <summary>
        /// Sets the navigation service's block flag directly; it stays set until a caller passes
        /// false.
        /// </summary>
        public void SetBlockNavigation(bool bEnable)
        {
            _navigationService.BlockNavigation = bEnable;
        }

        public DeviceEvent GetDeviceStatus()
        {
            return _deviceManager.GetDeviceStatus();
        }

        private void OnDeviceConnectingEvent()
        {
            // The bound property is changed through the UI thread service, not on the thread that
            // raised the event.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IsEnableInstall = false;
            });
        }

        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IsEnableInstall = true;
            });
        }

        private void OnDeviceConnectingErrorEvent(DeviceEvent deviceEvent)
        {
            // ErrorDriverNotFound leaves the flag unchanged, so install stays available when the
            // driver is missing; every other error disables it.
            if (deviceEvent != DeviceEvent.ErrorDriverNotFound)
            {
                _uiThreadService.UpdateUIThreadAsync(() =>
                {
                    IsEnableInstall = false;
                });
            }
        }

        public bool IsEnableInstall
        {
            get => _isEnableInstall;
            set => SetProperty(ref _isEnableInstall, value);
        }

        public bool IsFirstUSBDriverInstall
        {
            get => _isFirstUSBDriverInstall;
            set => SetProperty(ref _isFirstUSBDriverInstall, value);
        }
    }
}
