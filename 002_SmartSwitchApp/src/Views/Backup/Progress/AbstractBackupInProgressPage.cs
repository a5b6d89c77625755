/*
 * Abstract page base bound to the backup-in-progress view model, adding no members of its own.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Progress;

namespace SmartSwitchApp.Views.Backup.Progress {
    public abstract class AbstractBackupInProgressPage : BindedPage<BackupInProgressPageViewModel> {

        protected AbstractBackupInProgressPage() {
        }
    }
}
