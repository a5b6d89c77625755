/*
 * Shows the page that appears after a backup is cancelled. When the page loads, it resets the view
 * model's state. The OK button navigates to BackupAndRestorePage through the view model.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Progress;
using SmartSwitchApp.Views.Device;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Backup.Progress
{
    /// <summary>
    /// This empty abstract class closes the generic BindedPage over this view model, and the sealed
    /// page below derives from it.
    /// </summary>
    public abstract class AbstractBackupProgressCancelledPage
        : BindedPage<BackupProgressCancelledPageViewModel>
    {
    }

    [BackupProgressPage]
    public sealed partial class BackupProgressCancelledPage : AbstractBackupProgressCancelledPage
    {

        // Entry

        public BackupProgressCancelledPage()
        {
            this.InitializeComponent();
        }

        // Event Handling

        private void
        BackupProgressCancelledOkayButton_Click(
            object sender, RoutedEventArgs e)
        {
            ViewModel.NavigateToPage(
                typeof(BackupAndRestorePage));
        }

        private void
        BackupProgressCancelledPage_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on each load of the page, so reset state is in place whenever the page is
            // shown again.
            ViewModel.ResetVariable();
        }
    }
}
