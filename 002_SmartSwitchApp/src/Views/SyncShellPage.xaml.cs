/*
 * Code-behind that forwards each user action on this sync page to its ViewModel: loading sets up
 * the sync service, the buttons cancel, leave, open preferences or start a sync, and back
 * navigation refreshes duplication state.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using System;
using System.Threading.Tasks;

namespace SmartSwitchApp.Views
{
    /// <summary>
    /// Shell page for syncing with a device.
    /// Shows the device information, the sync progress and result, and links to the sync preferences.
    /// </summary>
    [Attributes.PageAttributes.SyncPage]
    public sealed partial class SyncShellPage : AbstractSyncShellPage
    {
        public SyncShellPage() : base()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // XamlRoot is available once the page is in the visual tree, which is why this runs on
            // Loaded and not in the constructor.
            ViewModel.SetXamlRoot(this.XamlRoot);
            ViewModel.InitSyncService();
        }

        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Only SyncMode 1 cancels a running sync; any other mode returns to the main page.
            if (ViewModel.SyncMode != 1)
                ViewModel.BackToMain();
            else
                await ViewModel.CancelSync();
        }

        private void GoToMainButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BackToMain();
        }

        private void SyncPreferencesHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.NavigateToPage(typeof(SyncPreferencesShellPage), null);
        }

        private async void SyncNowButton_Click(object sender, RoutedEventArgs e)
        {
            // StartSync runs on a thread-pool thread, which keeps the UI thread free while it
            // works.
            await Task.Run(() =>
            {
                ViewModel.StartSync();
            });
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Only a back navigation, such as returning from the preferences page, refreshes
            // duplication state.
            if(e.NavigationMode == NavigationMode.Back)
                ViewModel.UpdateDuplicationState();
        }
    }
}
