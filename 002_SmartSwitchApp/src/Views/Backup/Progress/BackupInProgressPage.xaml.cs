/*
 * Code-behind that passes page load and button clicks to its view model.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Backup.Progress;

[BackupProgressPage]
public sealed partial class BackupInProgressPage : AbstractBackupInProgressPage
{
    public BackupInProgressPage()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // XamlRoot is only set once the page is in the visual tree, so it is passed on load rather
        // than in the constructor.
        ViewModel.SetXamlRoot(this.XamlRoot);
        ViewModel.CheckTranfserChatApp();
    }

    private async void BackupInProgressCancelButton_Click(object sender, RoutedEventArgs e)
    {
        await ViewModel.ClickBackupCancelConfirmPopup();
    }

    private void TransferAppChatDataConfirmButton_Click(object sender, RoutedEventArgs e)
    {
        // Confirming clears the chat data notice, then starts the backup.
        ViewModel.IsAppChatDataNotice = false;
        ViewModel.StartBackup();
    }
}
