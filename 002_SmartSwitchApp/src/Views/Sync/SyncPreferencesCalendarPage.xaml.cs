/*
 * Forwards the calendar sync preferences page's UI events to its view model. Navigation saves and
 * restores the sync UI status through the view model, and the two radio buttons set IsSelectedAll
 * and copy it into Status.bAllChecked when a status exists.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;
using Windows.System;
using Windows.UI.Popups;
using WinUIEx;

namespace SmartSwitchApp.Views.Sync {
    [SyncPreferencesPage]
    public sealed partial class SyncPreferencesCalendarPage : AbstractSyncPreferencesCalendarPage
    {
        public SyncPreferencesCalendarPage() {
            InitializeComponent();
        }

        private void SelectFolder_Hyperlink_Button_Click(Microsoft.UI.Xaml.Documents.Hyperlink sender, Microsoft.UI.Xaml.Documents.HyperlinkClickEventArgs args) {
            ViewModel.NavigateToPage(typeof(SyncPreferencesSelectFolderPage), SyncItemType.Calendar);
        }
        /// <summary>
        /// Leaving pushes the current UI status out, and OnNavigatedTo reads it back in, so choices
        /// survive a trip to the folder page.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e) {
            ViewModel.SetCurrentSyncUIStatusToSyncPrefShell();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e) {
            ViewModel.GetCurrentSyncUIStatusFromSyncPrefShell();
        }

        private void RadioButtonAll_Click(object sender, RoutedEventArgs e) {
            ViewModel.IsSelectedAll = true;
            // Status can be null; IsSelectedAll is still set, so only the stored flag is skipped.
            if (ViewModel.Status != null) {
                ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
            }
        }

        private void RadioButtonFolder_Click(object sender, RoutedEventArgs e) {
            ViewModel.IsSelectedAll = false;
            if (ViewModel.Status != null) {
                ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
            }
            // Folder info is refreshed only when switching to per-folder selection.
            ViewModel.UpdateSelectedFolderInfo();
        }
    }
}
