/*
 * Fixes the generic BindedPage base to BackupItemsDetailPageViewModel, giving detail pages a
 * non-generic base class.
 */
using Microsoft.UI.Xaml.Controls;

using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Preferences;

namespace SmartSwitchApp.Views.Preferences;

public abstract class AbstractBackupItemsDetailPage : BindedPage<BackupItemsDetailPageViewModel>
{
    protected AbstractBackupItemsDetailPage() : base() {}
}
