/*
 * Device page whose OK button moves on to the connection error page, and which closes its license
 * web view on unload.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Device;

[DevicePage]
public sealed partial class PhoneRecoveryGuidePage : AbstractPhoneRecoveryGuidePage
{
    public PhoneRecoveryGuidePage()
    {
        InitializeComponent();
    }

    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
        // The null argument means the error page receives no navigation parameter.
        ViewModel.NavigateToPage(typeof(ConnectingErrorPage), null);
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
        // The null check skips closing if the web view reference is not set.
        LicenseInformationWebView?.Close();
    }
}
