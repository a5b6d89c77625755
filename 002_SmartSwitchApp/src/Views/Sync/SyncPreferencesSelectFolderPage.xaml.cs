/*
 * Shows the folder-selection page for one sync item type and forwards each UI event to the view
 * model. On arrival it hands the navigation parameter to the view model and loads the current sync
 * UI state from the sync preferences shell. On leaving it writes that state back, so selections
 * carry across page changes.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.ViewModels.Sync;
using System;
using CommandBar = Samsung.OneUI.WinUI.Controls.CommandBar;
using CheckBox = Samsung.OneUI.WinUI.Controls.CheckBox;

namespace SmartSwitchApp.Views.Sync;

[SyncPreferencesPage]
public sealed partial class SyncPreferencesSelectFolderPage : AbstractSyncPreferencesSelectFolderPage
{
    public SyncPreferencesSelectFolderPage()
    {
        this.InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // The cast assumes the navigator passes a SyncItemType; any other parameter throws here.
        var parameter = (SyncItemType)e.Parameter;
        ViewModel.SetSyncItemType(parameter);
        ViewModel.GetCurrentSyncUIStatusFromSyncPrefShell();
    }

    /// <summary>
    /// CommandBar back button notification event.(BackButtonEvent)
    /// </summary>
    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }

    /// <summary>
    /// Checkbox click event. (Click)
    /// </summary>
    private void SelectAll_CheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.SelectAllChanged();
    }

    /// <summary>
    /// Checkbox click event. (Click)
    /// </summary>
    private void Item_CheckBox_Click(object sender, RoutedEventArgs e)
    {
        // The item checkbox gets its SyncFolderItem through the list template's DataContext; a
        // checkbox bound to anything else passes null to the view model.
        var change_item = (sender as CheckBox).DataContext as SyncFolderItem;
        ViewModel.SelectItemChanged(change_item);
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        ViewModel.SetCurrentSyncUIStatusToSyncPrefShell();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // XamlRoot is only set once the page is in the visual tree, so it is handed over on Loaded
        // rather than in the constructor.
        ViewModel.SetXamlRoot(this.XamlRoot);
    }

    /// <summary>
    /// Reload Folder
    /// </summary>
    private void RefreshList_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.ReloadOutlookFolder();
    }
}
