/*
 * An abstract page type that binds backup app pages to AppsPageViewModel.
 */
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views.Backup
{
    public abstract class AbstractAppsPage : BindedPage<ViewModels.Backup.AppsPageViewModel>
    {
    }
}
