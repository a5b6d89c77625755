/*
 * An abstract page base bound to RestoreAudiosPageViewModel through BindedPage; it adds no members
 * of its own, so derived pages supply all behavior.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace SmartSwitchApp.Views.Restore
{
public abstract class AbstractRestoreAudiosPage : BindedPage<RestoreAudiosPageViewModel>
{
    /// <summary>
    /// Protected, so only derived pages can construct it; all setup happens in the BindedPage
    /// constructor.
    /// </summary>
    protected AbstractRestoreAudiosPage() : base()
    {
    }
}
}
