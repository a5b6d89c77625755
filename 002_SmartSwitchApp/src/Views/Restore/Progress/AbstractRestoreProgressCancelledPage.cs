/*
 * Fixes BindedPage's view-model type to RestoreProgressCancelledPageViewModel, giving
 * cancelled-restore pages a non-generic base class.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore.Progress;

namespace SmartSwitchApp.Views.Restore.Progress
{
    public abstract class AbstractRestoreProgressCancelledPage : BindedPage<RestoreProgressCancelledPageViewModel>
    {
    }
}
