/*
 * Gives the restore-success page base its RestoreSuccessPageViewModel binding, adding no members.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore.Result;

namespace SmartSwitchApp.Views.Restore.Result
{
    public abstract class AbstractRestoreSuccessPage : BindedPage<RestoreSuccessPageViewModel>
    {
    }
}
