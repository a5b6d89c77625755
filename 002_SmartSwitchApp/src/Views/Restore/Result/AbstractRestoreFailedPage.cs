/*
 * Binds the restore-failed page base to RestoreFailedPageViewModel, adding no members.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore.Result;

namespace SmartSwitchApp.Views.Restore.Result
{
    public abstract class AbstractRestoreFailedPage : BindedPage<RestoreFailedPageViewModel>
    {
    }
}
