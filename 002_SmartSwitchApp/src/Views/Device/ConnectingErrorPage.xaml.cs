/*
 * Shows a device-connection error. A DeviceEvent passed as the navigation parameter goes to the
 * view model. The hyperlink click reads an error state back from the view model and, depending on
 * it, navigates, shows a popup, or sets the link target.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using System.Diagnostics.CodeAnalysis;
using System;

namespace SmartSwitchApp.Views.Device;

[DevicePage]
public sealed partial class ConnectingErrorPage : AbstractConnectingErrorPage
{
    public ConnectingErrorPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        object deviceEvent = e.Parameter;

        // A parameter of any other type is ignored, and the view model's state is left unchanged.
        if (deviceEvent is DeviceEvent deviceEvents)
        {
            ViewModel.DeviceErrorState(deviceEvents);
        }
    }

    private async void ConnectingErrorHyperlinkButton_Click(object sender, RoutedEventArgs e)
    {
        DeviceEvent errorState =  ViewModel.HyperLinkButtonState();

        // States other than the three below do nothing on click.
        switch (errorState)
        {
            case DeviceEvent.ErrorNoResponse:

                // With a network connection, the user goes to the recovery guide; otherwise a
                // popup opens on this page's XamlRoot.
                if (ViewModel.IsNetWorkConnectionCheck())
                {
                    ViewModel.NavigateToPage(typeof(PhoneRecoveryGuidePage), null);
                }
                else
                {
                    await ViewModel.ShowPopupForConnectingError(XamlRoot);
                }

                break;
            case DeviceEvent.ErrorNotSupport:

                // For this state and the next, the click only assigns a fixed web address to the
                // hyperlink.
                ConnectingErrorHyperlinkButton.NavigateUri = new Uri("https://www.vendor.example/transfer-app");
                break;
            case DeviceEvent.ErrorKTNotOwner:

                ConnectingErrorHyperlinkButton.NavigateUri = new Uri("https://pack.carrier.example/CardNews/twoPhone/");
                break;


        }

    }
}
