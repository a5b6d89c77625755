namespace SmartSwitchApp.Views.Backup
{
    [global::SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class GalaxyWearablePage : 
        global::SmartSwitchApp.Views.Backup.AbstractGalaxyWearablePage
    {
        public GalaxyWearablePage()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.LoadCategoryData();
        }

        private void WearableCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            Core.Models.Wearable dataContext = (sender as global::Microsoft.UI.Xaml.FrameworkElement).DataContext as Core.Models.Wearable;

            if (dataContext != null)
            {
                dataContext.Selected = !dataContext.Selected;
                ((ViewModels.Backup.GalaxyWearablePageViewModel)ViewModel).UpdateAllSelectedFilesTextboxState();
                ((ViewModels.Backup.GalaxyWearablePageViewModel)ViewModel).NotifyItemSelection();
            }
        }

        private void AllWearableSelectedCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            global::Microsoft.UI.Xaml.Controls.CheckBox checkBox = (global::Microsoft.UI.Xaml.Controls.CheckBox)sender;
            ((ViewModels.Backup.GalaxyWearablePageViewModel)ViewModel).SetAllFilesAsSelected(checkBox.IsChecked ?? false);
            ((ViewModels.Backup.GalaxyWearablePageViewModel)ViewModel).UpdateAllSelectedFilesTextboxState();
            ((ViewModels.Backup.GalaxyWearablePageViewModel)ViewModel).NotifyItemSelection();
        }
    }
}
