using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using static SmartSwitchApp.Utils.DebugUtil;

namespace SmartSwitchApp.Views.Device;

[DevicePage]
public sealed partial class ConnectingFailedPage
{
    public ConnectingFailedPage()
    {
        InitializeComponent();
    }
}

/// <summary>
/// XAML cannot name a generic type as a page root, so this closed subclass of BindedPage lets the
/// markup bind to ConnectingFailedPageViewModel.
/// </summary>
public abstract class AbstractConnectingFailedPage : BindedPage<ConnectingFailedPageViewModel>;
