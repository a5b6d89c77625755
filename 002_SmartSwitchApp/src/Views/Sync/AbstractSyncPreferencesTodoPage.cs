/*
 * Gives the derived page a non-generic abstract base whose bound view model is
 * SyncPreferencesTodoViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;

namespace SmartSwitchApp.Views.Sync;

/// <summary>
/// 同步元素设置的选择开关界面的XAML类
/// </summary>
public abstract class AbstractSyncPreferencesTodoPage : BindedPage<SyncPreferencesTodoViewModel>
{
    protected AbstractSyncPreferencesTodoPage()
    {
    }
}
