/*
 * Gives the apps detail page AppsDetailPageViewModel as its view model through BindedPage, adding
 * nothing else.
 */
using CommunityToolkit.WinUI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Input;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;

namespace SmartSwitchApp.Views.Backup.DetailPages;

public abstract class AbstractAppsDetailPage : BindedPage<AppsDetailPageViewModel>
{
}
