/*
 * Code-behind for the page shown while a restore runs. On load it gives its XamlRoot to the view
 * model and then starts the restore. The cancel button only awaits the view model's confirmation
 * popup.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using SmartSwitchApp.Attributes.PageAttributes;


namespace SmartSwitchApp.Views.Restore.Progress
{
    // 복원이 진행될 때 보여지는 페이지
    [RestoreProgressPage]
    public sealed partial class RestoreInProgressPage : AbstractRestoreInProgressPage
    {
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Passed first so the view model already holds this page's XamlRoot when StartRestore
            // runs.
            ViewModel.SetXamlRoot(this.XamlRoot);
            ViewModel.StartRestore();
        }

        public RestoreInProgressPage()
        {
            this.InitializeComponent();
        }


        private async void RestoreInProgressCancelButton_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.RestoreCancelConfirmPopup();
        }
    }
}
