/*
 * Pairs the connecting error page with ConnectingErrorPageViewModel: the sealed page derives from
 * an empty abstract BindedPage base.
 */
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device
{
    public sealed partial class ConnectingErrorPage : AbstractConnectingErrorPage
    {
    }

    public abstract class AbstractConnectingErrorPage : BindedPage<ConnectingErrorPageViewModel>
    {
    }
}
