/*
 * Abstract page base bound to the restore documents-and-files view model type.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;

public abstract class AbstractRestoreDocumentsAndFilesPage : BindedPage<RestoreDocumentsAndFilesPageViewModel>
{
    /// <summary>
    /// Protected: only derived pages construct it.
    /// </summary>
    protected AbstractRestoreDocumentsAndFilesPage() { }
}
