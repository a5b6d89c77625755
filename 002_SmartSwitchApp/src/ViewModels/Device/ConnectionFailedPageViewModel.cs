/*
 * Fills a connection-failure page with localized text chosen from a device error state, and passes
 * the page's two actions on to services. A caller passes a DeviceEvent to DeviceErrorState, which
 * sets the title, description and retry visibility. The bound properties raise change notices
 * through SetProperty, and their setters are private, so only that method changes them.
 * ReconnectDevice hands off to the device manager and GotoWelcomePage to the navigation service.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System.Globalization;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ConnectionFailedPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;

        private string _connectionFailedTitle;
        private string _connectionFailedDescription;
        private Visibility _showRetry;

        public string ConnectionFailedTitle
        {
            get => _connectionFailedTitle;
            private set => SetProperty(ref _connectionFailedTitle, value);
        }
        public string ConnectionFailedDescription
        {
            get => _connectionFailedDescription;
            private set => SetProperty(ref _connectionFailedDescription, value);
        }
        public Visibility ShowRetry
        {
            get => _showRetry;
            private set => SetProperty(ref _showRetry, value);
        }

        public ConnectionFailedPageViewModel(IDeviceManager deviceManager, INavigationService navigationService)
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            InitializeBase();
        }

        /// <summary>
        /// Picks one of two message sets: SSM_NeedPermission gets the permission title and notice,
        /// and every other state gets the generic connection-failed text. Both branches make the
        /// retry control visible, so ShowRetry is Visible after any call.
        /// </summary>
        public void DeviceErrorState(DeviceEvent state)
        {
            if (state == DeviceEvent.SSM_NeedPermission)
            {
                //If the device is not recognized & connection is failed due to not going to the file transmission mode 
                //Message - Popup Need Permissions
                ConnectionFailedTitle = "MSG_SSMNeedPermissions".GetLocalized();
                ConnectionFailedDescription = "MSG_SSMNeedPermissionsNotice1".GetLocalized();
                ShowRetry = Visibility.Visible;
            }
            else
            {
                ConnectionFailedTitle = "MSG_ConnectionFailed".GetLocalized();
                // Builds a five-line description from the lead notice and four localized step
                // strings. Each step string is formatted with its own number, so a {0} placeholder
                // in them becomes 1, 2, 3 and 4 in order.
                ConnectionFailedDescription = string.Format(CultureInfo.CurrentCulture,
                    "{0}\n{1}\n{2}\n{3}\n{4}",
                    "MSG_ConnectionFailed_Notice".GetLocalized(),
                    string.Format(CultureInfo.CurrentCulture, "MSG_ConnectionFailed_Notice1".GetLocalized(), 1),
                    string.Format(CultureInfo.CurrentCulture, "MSG_ConnectionFailed_Notice2".GetLocalized(), 2),
                    string.Format(CultureInfo.CurrentCulture, "MSG_ConnectionFailed_Notice3".GetLocalized(), 3),
                    string.Format(CultureInfo.CurrentCulture, "MSG_ConnectionFailed_Notice4".GetLocalized(), 4));

                ShowRetry = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only asks the device manager to reconnect; the texts shown here stay as they are until
        /// DeviceErrorState is called again.
        /// </summary>
        public void ReconnectDevice()
        {
            _deviceManager.ReconnectDevice();
        }
        public void GotoWelcomePage()
        {
            _navigationService.Navigate<WelcomePage>();
        }
    }
}
