/*
 * Closes the generic BindedPage over SettingsFailedDetailPageViewModel, giving the failed-settings
 * detail page a non-generic base.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System.Runtime.InteropServices.WindowsRuntime;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Backup.DetailPages;

/// <summary>
/// SettingsFailedDetailPage derives from this empty class to get its ViewModel.
/// </summary>
public abstract class AbstractSettingsFailedDetailPage : BindedPage<SettingsFailedDetailPageViewModel>
{
}
