/*
 * Abstract base that ties backup-file preference pages to BackupFilePageViewModel through
 * BindedPage, adding no members itself.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Preferences;

namespace SmartSwitchApp.Views.Preferences;

public abstract class AbstractBackupFilePage : BindedPage<BackupFilePageViewModel>
{
    protected AbstractBackupFilePage()
    {
    }
}
