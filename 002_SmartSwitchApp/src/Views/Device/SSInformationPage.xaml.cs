/*
 * Code-behind for an information page: once loaded, it hands its XamlRoot to the view model. Each
 * button handler forwards to the view model, which either navigates to another page with no
 * parameter or starts a software update check.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Device
{
    [global::SmartSwitchApp.Attributes.PageAttributes.SmartSwitchInformationPage]
    public sealed partial class SSInformationPage : AbstractSSInformationPage
    {
        public SSInformationPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // XamlRoot is only non-null after the page joins the visual tree, so it is passed here
            // rather than in the constructor.
            ViewModel.SetXamlRoot(XamlRoot);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel returns to backup/restore only while a device is ready; any other status,
            // including disconnected, falls back to the welcome page.
            if (ViewModel.GetDeviceStatus() == DeviceEvent.AllReady)
            {
                ViewModel.NavigateToPage(typeof(BackupAndRestorePage), null);
                return;
            }
            ViewModel.NavigateToPage(typeof(WelcomePage), null);
        }

        private void SoftwareUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CheckSoftwareUpdate();
        }

        private void LicenseHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.NavigateToPage(typeof(LicenseInformationPage), null);
        }
    }
}
