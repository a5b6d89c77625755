namespace SmartSwitchApp.Views.Restore
{
    [global::SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreSettingPage : 
        global::SmartSwitchApp.Views.Restore.AbstractRestoreSettingPage
    {
        public RestoreSettingPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            ViewModel.FillContent(e.Parameter);
        }

        private void CommandBar_BackButtonEvent(object sender, global::System.EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }

        private void SelectedAll_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            ViewModel.SelectAll();
        }

        private void SelectedItems_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            var item = (sender as global::Microsoft.UI.Xaml.Controls.StackPanel)?.DataContext as global::SmartSwitchApp.Core.Models.Setting;
            if (item?.IsSupported == true)
            {
                item.Selected = !item.Selected;
                ViewModel.IsSelectAll();
            }
        }
    }
}
