/*
 * Backup settings page code-behind that passes page load and checkbox clicks to its view model,
 * which loads category data, updates the all-selected state and notifies about item selection.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Models;
using System.Collections.Generic;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class SettingsPage
{
    public SettingsPage()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.LoadCategoryData();
    }

    private void SettingCheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.UpdateAllSelectedFilesTextboxState();
        ViewModel.NotifyItemSelection();
    }

    private void AllSettingsSelectedCheckBox_Click(object sender, RoutedEventArgs e)
    {
        CheckBox allFilesCheckBox = (CheckBox)sender;

        // IsChecked is nullable, so an indeterminate (null) state counts as false and deselects
        // everything.
        ViewModel.SetAllFilesAsSelected(allFilesCheckBox.IsChecked.GetValueOrDefault());
        // Runs after the bulk change so the state update and notification see the new selection.
        ViewModel.UpdateAllSelectedFilesTextboxState();
        ViewModel.NotifyItemSelection();
    }
}
