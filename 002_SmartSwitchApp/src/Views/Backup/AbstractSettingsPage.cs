/*
 * Abstract base for settings pages built on BindedPage with SettingsPageViewModel as its type
 * argument.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractSettingsPage : BindedPage<SettingsPageViewModel>
{
    protected AbstractSettingsPage()
    {}
}
