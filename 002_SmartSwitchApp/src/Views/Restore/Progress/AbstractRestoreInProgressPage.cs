/*
 * Fixes BindedPage's view-model type to RestoreInProgressPageViewModel, giving restore-in-progress
 * pages a non-generic base class.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore.Progress;

namespace SmartSwitchApp.Views.Restore.Progress
{
    public abstract class AbstractRestoreInProgressPage : BindedPage<RestoreInProgressPageViewModel>
    {
    }
}
