/*
 * Code-behind for a device page that forwards user actions to its view model. On load it first
 * hands the page's XamlRoot to the view model, then awaits CheckFusRestore. The backup and restore
 * buttons each disable themselves before asking for navigation, so a repeated click is ignored.
 * The sync link and the FUS action button forward straight to the view model with no such guard.
 */
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using System;
using Microsoft.UI;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace SmartSwitchApp.Views.Device
{
    [DevicePage]
    public sealed partial class BackupAndRestorePage : AbstractBackupAndRestorePage
    {
        // Constructors
        public BackupAndRestorePage() => InitializeComponent();

        // Functions
        private async void Page_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            // The root is handed over before the awaited check, so the view model already holds it
            // when CheckFusRestore runs.
            ViewModel.SetXamlRoot(XamlRoot);
            await ViewModel.CheckFusRestore();
        }

        // UI Events
        private void BackupAndRestoreBackupButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            Button senderButton = sender as Button;

            if (senderButton.IsEnabled)
            {
                // Nothing in this file turns the button back on; it stays disabled while this page
                // instance exists.
                senderButton.IsEnabled = false;
                ViewModel.GotoBackupPage();
            }
        }

        private void BackupAndRestoreRestoreButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            Button senderButton = sender as Button;

            if (senderButton.IsEnabled)
            {
                senderButton.IsEnabled = false;
                ViewModel.GotoRestorePage();
            }
        }

        private void BackupAndRestoreOutlookSyncWithDeviceHyperlinkButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            // Go to Sync page
            ViewModel.GotoSyncPage();
        }

        private void FUSActionButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.DoFUSAction();
        }
    }
}
