/*
 * Backup page that lists the apps passed in on navigation and keeps them in the view model; every
 * checkbox change ends in UpdateSelection, so the select-all box and the selection notice follow
 * the current choice.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using Application = SmartSwitchApp.Core.Models.Application;

namespace SmartSwitchApp.Views.Backup.Second
{

    [BackupPage]
    public sealed partial class SecureFolderPage : AbstractSecureFolderPage {

        public SecureFolderPage() {
            InitializeComponent();
        }


        protected override void OnNavigatedTo(NavigationEventArgs e) {
            // If the parameter is missing or of another type, the view model's current list is
            // kept and no refresh runs.
            if (e.Parameter is ObservableCollection<Application> apps) {
                ViewModel.Apps = apps;
                UpdateSelection();
            }
        }

        private void SecureFolderCheckBox_Click(object sender, RoutedEventArgs e) {
            UpdateSelection();
        }

        private void AllSecureFolderSelectedCheckBox_Click(object sender, RoutedEventArgs e) {
            var checkbox = (CheckBox) sender;
            // An indeterminate (null) state counts as unchecked, so it clears every item.
            ViewModel.SetAllFilesAsSelected(checkbox.IsChecked.GetValueOrDefault());
            UpdateSelection();
        }

        private void CommandBar_BackButtonEvent(object sender, EventArgs e) {
            ViewModel.NavigateToBack();
        }

        private void UpdateSelection() {
            // The select-all box is refreshed before the selection notice is raised.
            ViewModel.UpdateAllSelectedFilesTextboxState();
            ViewModel.NotifyItemSelection();
        }
    }

}
