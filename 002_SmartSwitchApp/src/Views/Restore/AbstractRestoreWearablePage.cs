/*
 * Closes BindedPage over RestoreWearablePageViewModel as an abstract, non-generic base that
 * concrete restore-wearable pages can derive from.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// RestoreWearablePage 抽象类（无 XAML）
    /// </summary>
    public abstract class AbstractRestoreWearablePage : BindedPage<RestoreWearablePageViewModel>
    {
        /// <summary>
        /// Protected, so only derived pages can call it.
        /// </summary>
        protected AbstractRestoreWearablePage() { }
    }
}
