/*
 * Abstract page base whose BindedPage type argument fixes the bound view model to
 * SuccessBackupPageViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Result;

namespace SmartSwitchApp.Views.Backup.Result
{
    public abstract class AbstractSuccessBackupPage : BindedPage<SuccessBackupPageViewModel>
    {
        protected AbstractSuccessBackupPage()
        {
        }
    }
}
