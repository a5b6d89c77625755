/*
 * Declares an empty abstract page base that ties its subclasses to the RestoreAppsPageViewModel
 * type through BindedPage.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using SmartSwitchApp.Services;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;

public abstract class AbstractRestoreAppsPage : BindedPage<RestoreAppsPageViewModel>
{
}
