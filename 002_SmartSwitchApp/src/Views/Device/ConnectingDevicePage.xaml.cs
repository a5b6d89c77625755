/*
 * Declares the device-connection page; its constructor loads the XAML markup, and its view model
 * type comes from the base class.
 */
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

namespace SmartSwitchApp.Views.Device
{
    [DevicePage]
    public sealed partial class ConnectingDevicePage : AbstractConnectingDevicePage
    {
        // Constructors
        public ConnectingDevicePage() => this.InitializeComponent();
    }

    /// <summary>
    /// Binds BindedPage to ConnectingDevicePageViewModel and adds no members of its own.
    /// </summary>
    public abstract class AbstractConnectingDevicePage : BindedPage<ConnectingDevicePageViewModel>
    {
    }
}
