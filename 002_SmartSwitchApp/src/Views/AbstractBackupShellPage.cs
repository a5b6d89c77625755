/*
 * Declares an empty abstract page base bound to a BackupShellPageViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;

namespace SmartSwitchApp.Views
{
    public abstract class AbstractBackupShellPage : BindedPage<BackupShellPageViewModel>
    {
    }
}
