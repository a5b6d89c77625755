/*
 * Declares an abstract, memberless page that closes the generic BindedPage base over
 * RestoreVideosPageViewModel.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.ViewModels.Restore;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// Being abstract, it needs a subclass before it can be instantiated.
    /// </summary>
    public abstract class AbstractRestoreVideosPage : BindedPage<RestoreVideosPageViewModel>
    {
    }
}
