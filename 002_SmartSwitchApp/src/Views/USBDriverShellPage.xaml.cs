using System;

using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Device;

namespace SmartSwitchApp.Views;

/// <summary>
/// Non-generic base so the XAML root element can name a closed BindedPage type.
/// </summary>
public abstract class AbstractUSBDriverShellPage : BindedPage<USBDriverShellPageViewModel>
{
}

/// <summary>
/// Hosts the USB driver reinstall pages ([USBDriverPage]) in its own frame.
/// </summary>
[USBDriverPage]
public sealed partial class USBDriverShellPage : AbstractUSBDriverShellPage
{
    public USBDriverShellPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // The frame goes to the view model first, so the page named by the parameter opens inside
        // it; without one (or with this shell itself) the reinstall page opens.
        ViewModel.ChangeFrame(FrameHostUSBDriver);
        Type page = e.Parameter as Type;
        ViewModel.NavigateToPage(page == null || page == e.SourcePageType ? typeof(ReinstallPage) : page);
    }
}
