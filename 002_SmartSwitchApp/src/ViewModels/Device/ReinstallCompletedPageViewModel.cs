/*
 * Exposes whether installing is allowed on the completion page, based on the device manager's
 * status. The flag is true only when GetDeviceStatus returns DeviceEvent.None. Initialize sets it
 * once, and the setter recomputes it by the same rule. NavigateToPage hands page types to the
 * navigation service.
 */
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
    public class ReinstallCompletedPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;

        private bool _isEnableInstall;

        public ReinstallCompletedPageViewModel(IBnRService bnrService, IDeviceManager deviceManager, INavigationService navigationService)
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            InitializeBase();
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        protected override void Initialize()
        {
            // Status is read only at initialization, so a later device change shows up only when
            // IsEnableInstall is assigned again.
            if (GetDeviceStatus() == DeviceEvent.None)
            {
                _isEnableInstall = true;
            }
            else
            {
                _isEnableInstall = false;
            }
        }

        public DeviceEvent GetDeviceStatus()
        {
            return _deviceManager.GetDeviceStatus();
        }


        public bool IsEnableInstall
        {
            get
            {
                return _isEnableInstall;
            }
            set
            {
                // The assigned value is not stored; the flag comes from the current device status.
                // Assigning true while the device reports any event other than None leaves it
                // false.
                if (this.GetDeviceStatus() == DeviceEvent.None)
                {
                    _isEnableInstall = true;
                }
                else
                {
                    _isEnableInstall = false;
                }
            }
        }
    }
}
