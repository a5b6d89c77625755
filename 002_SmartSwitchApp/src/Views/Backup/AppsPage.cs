/*
 * Code-behind for a backup page that lists apps for selection and hands every user action to the
 * view model. Checkbox clicks update the selection, then refresh the "all selected" textbox state
 * and raise a selection notification, in that order. Taps either open the secure folder page or
 * show an alert popup for an app.
 */
namespace SmartSwitchApp.Views.Backup
{
    [global::SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class AppsPage : global::SmartSwitchApp.Views.Backup.AbstractAppsPage
    {
        public AppsPage()
        {
            this.InitializeComponent();
        }
    
        private void Page_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            // Category data is loaded again on every Loaded event, not only on the first one.
            this.ViewModel.LoadCategoryData();
        }
    
        private void Page_Unloaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
        
        }
    
        private void AppsCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            // If the sender is not a CheckBox or its DataContext is not an Application, app is
            // null. The secure folder update is then skipped, but the refresh and notification
            // below still run.
            global::SmartSwitchApp.Core.Models.Application app = (sender as global::Samsung.OneUI.WinUI.Controls.CheckBox)?.DataContext as global::SmartSwitchApp.Core.Models.Application;
            if (app != null)
            {
                this.ViewModel.UpdateSecureFolderSelection(app);
            }
    
            this.ViewModel.UpdateAllSelectedFilesTextboxState();
            this.ViewModel.NotifyItemSelection();
        }
    
        private void AllAppsSelectedCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            global::Samsung.OneUI.WinUI.Controls.CheckBox checkBox = sender as global::Samsung.OneUI.WinUI.Controls.CheckBox;
            // A null (indeterminate) IsChecked counts as unchecked, so selection is set to false.
            bool isChecked = checkBox.IsChecked ?? false;
            this.ViewModel.SetAllFilesAsSelected(isChecked);
    
            this.ViewModel.UpdateAllSelectedFilesTextboxState();
            this.ViewModel.NotifyItemSelection();
        }
    
        private void SecureFolder_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // Only the SecureFolder_Self item navigates. Taps on any other item do nothing.
            if ((sender as global::Microsoft.UI.Xaml.FrameworkElement)?.DataContext is global::SmartSwitchApp.Core.Models.Application app && app.ItemType == global::SmartSwitchApp.Core.Models.BnRTypes.ItemType.SecureFolder_Self)
            {
                ViewModel.NavigateToPage(typeof(global::SmartSwitchApp.Views.Backup.Second.SecureFolderPage), null);
            }
        }
    
        private async void AppNotice_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            global::SmartSwitchApp.Core.Models.Application app = (sender as global::Microsoft.UI.Xaml.FrameworkElement)?.DataContext as global::SmartSwitchApp.Core.Models.Application;
            // The page's XamlRoot is passed so the popup is shown within this page's XAML tree.
            await this.ViewModel.ShowAlertPopup(this.XamlRoot, app);
        }
    
        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // The textbox state is refreshed on each navigation to this page.
            this.ViewModel.UpdateAllSelectedFilesTextboxState();
        }
    }
}
