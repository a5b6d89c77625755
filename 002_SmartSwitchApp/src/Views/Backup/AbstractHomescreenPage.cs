/*
 * Closes BindedPage over HomescreenPageViewModel so homescreen backup pages share one base type.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractHomescreenPage : BindedPage<HomescreenPageViewModel>
{
    protected AbstractHomescreenPage() { }
}
