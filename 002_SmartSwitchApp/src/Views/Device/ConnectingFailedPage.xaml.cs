/*
 * Page class tagged DevicePage whose only logic is a constructor that builds its XAML-declared UI.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Device;

[DevicePage]
public sealed partial class ConnectingFailedPage
{
    public ConnectingFailedPage()
    {
        // Named XAML elements stay null until this call creates them.
        InitializeComponent();
    }
}
