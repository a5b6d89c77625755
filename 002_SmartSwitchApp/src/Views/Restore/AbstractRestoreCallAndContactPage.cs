/*
 * Declares a non-generic page base bound to RestoreCallAndContactPageViewModel through BindedPage.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;
using Windows.UI;

namespace SmartSwitchApp.Views.Restore
{
    public abstract class AbstractRestoreCallAndContactPage : BindedPage<RestoreCallAndContactPageViewModel> { }
}
