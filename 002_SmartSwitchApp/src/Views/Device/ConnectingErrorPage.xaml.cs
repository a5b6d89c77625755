using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ConsoleApp.Manager;
using SmartSwitchApp.Devices.Common.ModelClass;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using SmartSwitchApp.Vue;
using static SmartSwitchApp.Utils.SmartSwitchUtils;

namespace SmartSwitchApp.Views.Device
{
    [DevicePage]
    public sealed partial class ConnectingErrorPage : AbstractConnectingErrorPage
    {
        // Constructors
        public ConnectingErrorPage() => InitializeComponent();
    }

    /// <summary>
    /// Non-generic base that binds this page to ConnectingErrorPageViewModel, letting the XAML root
    /// name it directly.
    /// </summary>
    public abstract class AbstractConnectingErrorPage : BindedPage<ConnectingErrorPageViewModel>
    {
    }
}
