using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Result;
using System.Diagnostics.CodeAnalysis;

namespace SmartSwitchApp.Views.Backup.Result;


/// <summary>
/// Generic BindedPage base makes the hierarchy deep; the warning is suppressed deliberately, not
/// restructured.
/// </summary>
[SuppressMessage("csharpsquid", "S110")]//Inheritance tree of classes should not be too deep
public abstract class AbstractFailedBackupPage : BindedPage<FailedBackupPageViewModel>
{
    /// <summary>
    /// Protected: only concrete failed-backup pages construct this base.
    /// </summary>
    protected AbstractFailedBackupPage()
    {
    }
}
