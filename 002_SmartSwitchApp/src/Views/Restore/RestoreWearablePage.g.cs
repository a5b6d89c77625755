#pragma warning disable 1591

namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// RestoreWearablePage
    /// </summary>
    [global::SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreWearablePage : global::SmartSwitchApp.Views.Restore.AbstractRestoreWearablePage
    {
        /// <summary>
        /// RestoreWearablePage
        /// </summary>
        public RestoreWearablePage()
        {
            this.InitializeComponent(); 
        }

        /// <summary>
        /// OnNavigatedTo
        /// </summary>
        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            this.ViewModel.FillContent(e.Parameter);
        }

        private void CommandBar_BackButtonEvent(object sender, global::System.EventArgs e)
        {
            this.ViewModel.NavigateGoBack();
        }

        private void SelectedAll_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            this.ViewModel.SelectAll();
        }

        //CheckBox
        private void RestoreWearableCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            global::SmartSwitchApp.Core.Models.Wearable restoreWearableItem = ((global::Microsoft.UI.Xaml.FrameworkElement)sender).DataContext as global::SmartSwitchApp.Core.Models.Wearable;

            if (restoreWearableItem != null)
            {
                restoreWearableItem.Selected = !restoreWearableItem.Selected;
                this.ViewModel.IsSelectAll();
            }
        }
    }
}

#pragma warning restore 1591
