/*
 * Code-behind for a restore page that lists applications. The navigation parameter goes to the
 * view model, and the back button, the select-all checkbox, the per-item checkboxes and the notice
 * taps are each forwarded to view model calls. Per-item clicks flip the application's Selected
 * flag here, then ask the view model to refresh the state that depends on it.
 */
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.ViewModels.Backup;
using SmartSwitchApp.ViewModels.Restore;
using SmartSwitchApp.Views.Backup;
using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Shapes;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Application = SmartSwitchApp.Core.Models.Application;

namespace SmartSwitchApp.Views.Restore;

[RestorePage]
public sealed partial class RestoreAppsPage : AbstractRestoreAppsPage
{
    public RestoreAppsPage()
    {
        InitializeComponent();
    }
    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        ViewModel.FillContent(e.Parameter);
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }

    private void CheckBoxAll_Click(object sender, RoutedEventArgs e)
    {
        var checkbox = sender as Samsung.OneUI.WinUI.Controls.CheckBox;
        // A null IsChecked counts as false, so it clears the selection. Clicks from any other
        // control type do nothing.
        if (checkbox != null) ViewModel.SelectAll(checkbox.IsChecked.GetValueOrDefault());
    }

    private void CheckBox_Click(object sender, RoutedEventArgs e)
    {
        var checkbox = sender as Microsoft.UI.Xaml.Controls.CheckBox;
        var currentApplication = checkbox?.DataContext as Core.Models.Application;

        if (currentApplication != null)
        {
            currentApplication.Selected = !currentApplication.Selected;

            // These calls run after the flag flips, so the refresh and the select-all check both
            // see the new value.
            ViewModel.UpdateAllSelectedFilesTextboxState();
            ViewModel.IsSelectAllChecked = ViewModel.IsSelectAll();
        }
    }
    private async void AppNotice_Tapped(object sender, TappedRoutedEventArgs e)
    {
        var application = (sender as FrameworkElement).DataContext as Application;
        // The page's XamlRoot is passed along with the tapped row's application.
        await ViewModel.ShowAlertPopup(XamlRoot, application);
    }
}
