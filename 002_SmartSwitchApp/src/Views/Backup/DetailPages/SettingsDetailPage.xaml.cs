/*
 * Shows the backed-up settings for a backup result. On load, the page has its view model build the
 * list of backed-up items, and the command bar's back button navigates back through the same view
 * model.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;
using System;

namespace SmartSwitchApp.Views.Backup.DetailPages;

public abstract class AbstractSettingsDetailPage : BindedPage<SettingsDetailPageViewModel>
{
}

[BackupResultPage]
public sealed partial class SettingsDetailPage : AbstractSettingsDetailPage
{
    public SettingsDetailPage()
    {
        InitializeComponent();
    }
    void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // This runs on every Loaded event, after the constructor's InitializeComponent has created
        // the controls.
        ViewModel.CreateItemBackedUpList();
    }

    void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
}
