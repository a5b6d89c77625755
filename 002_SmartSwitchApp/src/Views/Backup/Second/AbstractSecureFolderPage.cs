/*
 * Abstract page base that fixes the bound view model to SecureFolderPageViewModel for subclasses.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Second;

namespace SmartSwitchApp.Views.Backup.Second;

public abstract class AbstractSecureFolderPage : BindedPage<SecureFolderPageViewModel>
{
    protected AbstractSecureFolderPage()
    {
    }
}
