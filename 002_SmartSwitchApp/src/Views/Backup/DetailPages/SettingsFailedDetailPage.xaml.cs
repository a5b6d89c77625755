/*
 * Shows the settings whose backup failed or had no data. On load, the view model builds the failed
 * list and then the no-data list, and back navigation is handed to it.
 */
using System;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Backup.Detail;
using Microsoft.UI.Xaml;

namespace SmartSwitchApp.Views.Backup.DetailPages;

[BackupResultPage]
public sealed partial class SettingsFailedDetailPage : AbstractSettingsFailedDetailPage
{
    public SettingsFailedDetailPage()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // Both lists are rebuilt on each Loaded event, with failed items first.
        ViewModel.CreateFailedItemList();
        ViewModel.CreateNodataItemList();
    }
    
    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
}
