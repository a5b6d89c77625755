/*
 * Displays license information. Its OK button asks the view model to go back, and the abstract
 * class binds the page to LicenseInformationPageViewModel.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device
{
    [SmartSwitchInformationPage]
    public sealed partial class LicenseInformationPage
    {
        public LicenseInformationPage()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GoBack();
        }

    }

    public abstract class AbstractLicenseInformationPage : BindedPage<LicenseInformationPageViewModel>;
}
