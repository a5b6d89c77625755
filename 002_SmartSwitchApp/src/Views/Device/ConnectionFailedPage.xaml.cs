/*
 * Shows a failed device connection. A DeviceEvent passed as the navigation parameter sets the view
 * model's error state, and the retry button reconnects and then leaves the page.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

[DevicePage]
public sealed partial class ConnectionFailedPage
{
    public ConnectionFailedPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // A null parameter, or one that is not a DeviceEvent, is ignored, so the view model's
        // error state stays unchanged.
        if (e.Parameter is DeviceEvent deviceEvent)
        {
            ViewModel.DeviceErrorState(deviceEvent);
        }
    }

    private void RetryButton_Click(object sender, RoutedEventArgs e)
    {
        // Retry starts connecting the phone again and shows the welcome page until it answers.
        ViewModel.ReconnectDevice();
        ViewModel.GotoWelcomePage();
    }
}

/// <summary>
/// Typed base that gives the page its ConnectionFailedPageViewModel.
/// </summary>
public abstract class AbstractConnectionFailedPage : BindedPage<ConnectionFailedPageViewModel>;
