/*
 * Code-behind for the device shell page, which hosts device screens in FrameHostDevice and passes
 * its app bar actions to the view model. OnNavigatedTo stores the navigation parameter as the
 * previous page type. Page_Loaded then shows the options button, gives the view model the host
 * frame and the XamlRoot, and calls NavigateToPagePrevious. The notice and privacy buttons check
 * the network first and show a no-internet popup when there is no connection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using System;
using System.Threading.Tasks;
using WinRT;
using WinRT.SmartSwitchAppVtableClasses;

namespace SmartSwitchApp.Views;

[DevicePage]
public sealed partial class DeviceShellPage : AbstractDeviceShellPage
{
    public DeviceShellPage() : base()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.IsOptionsButtonVisible = true;
        ViewModel.ChangeFrame(FrameHostDevice);
        ViewModel.NavigateToPagePrevious();
        ViewModel.SetXamlRoot(this.XamlRoot);
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // The parameter must be a Type: any other object makes this cast throw
        // InvalidCastException, and a null parameter leaves PreviousPage null.
        ViewModel.PreviousPage = (Type)e.Parameter;
    }

    private void PreferencesAppBarButton_Click(object sender, RoutedEventArgs e)    
        => ViewModel.NavigateToPage(typeof(PreferencesShellPage));
   

    private void DeviceInformationAppBarButton_Click(object sender, RoutedEventArgs e)
        => ViewModel.GotoDeviceInformationPage();
    private void ReinstallAppBarButton_Click(object sender, RoutedEventArgs e)
            => ViewModel.NavigateToPage(typeof(Device.ReinstallPage));
    private void CheckUpdatesAppBarButton_Click(object sender, RoutedEventArgs e)
            => ViewModel.NavigateToPage(typeof(Device.SSInformationPage));

    #region Emergency_Recovery_NInitialization

    /// <summary>
    /// Because the handler is async void, any exception thrown after the await cannot be caught by
    /// the event's caller.
    /// </summary>
    private async void EmergencyNInitializationButton_Click(object sender, RoutedEventArgs e)
    {
        // The recovery call runs only after this 100 ms wait finishes.
        await Task.Delay(100);
        ViewModel.EmergencyRecoveryNInitialization();
    }

    private void PrivacyNoticeAppBarButton_Click(object sender, RoutedEventArgs e)
    {
        // The network check decides which call runs: with a connection the privacy notice is
        // shown, otherwise only the no-internet popup.
        if (ViewModel.IsNetWorkConnectionCheck())
            ViewModel.ShowPrivacyNotice();
        else
            ViewModel.ShowNoInternetPopup();
    }

    private void NoticeAppBarButton_Click(object sender, RoutedEventArgs e)
    {
        if (ViewModel.IsNetWorkConnectionCheck())
            ViewModel.GetNotice();
        else
            ViewModel.ShowNoInternetPopup();
    }
    #endregion
}

/// <summary>
/// Abstract base that binds the preferences page to PreferencesShellPageViewModel and adds no logic
/// of its own.
/// </summary>
public abstract class AbstractPreferencesShellPage : BindedPage<PreferencesShellPageViewModel>
{
    protected AbstractPreferencesShellPage()
    {
    }
}
