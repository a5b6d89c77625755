using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// Binds the CSV mapping page to RestoreByCSVFilePageViewModel through BindedPage.
    /// </summary>
    public abstract class AbstractRestoreByCSVFilePage : BindedPage<RestoreByCSVFilePageViewModel>
    {
    }
}
