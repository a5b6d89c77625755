/*
 * Gives the target folder selection page a non-generic abstract base that binds it to
 * SyncPreferencesSelectTargetViewModel, so the XAML-generated class can derive from it.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;

namespace SmartSwitchApp.Views.Sync;

/// <summary>
/// 同步元素设置的选择文件夹界面的XAML类
/// </summary>
public abstract class AbstractSyncPreferencesSelectTargetPage : BindedPage<SyncPreferencesSelectTargetViewModel>
{
    /// <summary>
    /// Protected, so only derived page classes can call this constructor.
    /// </summary>
    protected AbstractSyncPreferencesSelectTargetPage()
    {
    }
}
