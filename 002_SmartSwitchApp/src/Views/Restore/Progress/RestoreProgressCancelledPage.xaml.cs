/*
 * Code-behind for a restore progress page: loading it resets view-model state, and its button
 * navigates to the backup-and-restore page.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Views.Device;

namespace SmartSwitchApp.Views.Restore.Progress;

[RestoreProgressPage]
public sealed partial class RestoreProgressCancelledPage : AbstractRestoreProgressCancelledPage
{
    public RestoreProgressCancelledPage()
    {
        InitializeComponent();
    }
    
    private void RestoreProgressCancelledButton_Click(object sender, RoutedEventArgs e)
    {
        // The page is passed as a type, and the view model does the navigation.
        ViewModel.NavigateToPage(typeof(BackupAndRestorePage));
    }

    private void RestoreProgressCancelledPage_Loaded(object sender, RoutedEventArgs e)
    {
        // This runs on every load, so returning to the page calls ResetVariable again.
        ViewModel.ResetVariable();
    }
}
