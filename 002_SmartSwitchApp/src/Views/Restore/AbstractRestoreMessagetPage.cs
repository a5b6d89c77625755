/*
 * Abstract base for restore message pages, typed to RestoreMessagePageViewModel through
 * BindedPage.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;

public abstract class AbstractRestoreMessagetPage : BindedPage<RestoreMessagePageViewModel>
{
    protected AbstractRestoreMessagetPage() { }
}
