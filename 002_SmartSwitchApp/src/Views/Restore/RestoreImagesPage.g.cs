namespace SmartSwitchApp.Views.Restore
{
    [global::SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    public sealed partial class RestoreImagesPage : global::SmartSwitchApp.Views.Restore.AbstractRestoreImagesPage
    {
        public RestoreImagesPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            ViewModel.FillContent(e.Parameter);
        }

        private void CommandBar_BackButtonEvent(object sender, global::System.EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }

        private void SelecteAllCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectAll();
            ViewModel.UpdateCountSizeLabel();
        }

        private void ImageItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.SelectedMultimediaFolder.RefreshQuantityFilesSelected();
            ViewModel.UpdateCountSizeLabel();
        }

        private void FolderItemRadioButton_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is global::Microsoft.UI.Xaml.FrameworkElement element
                && element.DataContext is global::SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder
                && ViewModel.SelectedMultimediaFolder != folder)
            {
                ViewModel.SelectedMultimediaFolder = folder;
            }
        }

        private void FolderItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is global::Microsoft.UI.Xaml.Controls.CheckBox checkBox
                && checkBox.DataContext is global::SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder)
            {
                ViewModel.FolderSelectedStatus(folder, checkBox.IsChecked.GetValueOrDefault());
                ViewModel.UpdateCountSizeLabel();
            }
        }

        private void ImageGridView_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is global::Microsoft.UI.Xaml.Controls.GridView gridView)
            {
                ViewModel.UpdateScrollViewer(gridView);
            }
        }

        private void Page_Unloaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.OnPageUnloaded();
        }
    }
}
