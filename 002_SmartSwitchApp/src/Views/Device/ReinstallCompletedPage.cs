using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

/// <summary>
/// Non-generic base so the XAML root element can name the page type; XAML cannot declare the
/// generic BindedPage directly.
/// </summary>
public abstract class AbstractReinstallCompletedPage : BindedPage<ReinstallCompletedPageViewModel>;

[USBDriverPage]
public sealed partial class ReinstallCompletedPage : AbstractReinstallCompletedPage
{
    public ReinstallCompletedPage()
    {
        InitializeComponent();
    }

    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
        // Only a ready phone (AllReady) goes on to backup and restore; every other device state
        // returns to the start.
        if (ViewModel.GetDeviceStatus() == DeviceEvent.AllReady)
        {
            ViewModel.NavigateToPage(typeof(BackupAndRestorePage), null);
        }
        else
        {
            ViewModel.NavigateToPage(typeof(WelcomePage), null);
        }
    }
}
