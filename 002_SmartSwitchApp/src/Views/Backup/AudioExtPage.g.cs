using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Backup
{
    /// <summary>
    /// AudioExtPage
    /// </summary>
    [global::SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class AudioExtPage : global::SmartSwitchApp.Views.Backup.AbstractAudioExtPage
    {
        /// <summary>
        /// AudioExtPage
        /// </summary>
        public AudioExtPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.LoadCategoryData();
            ViewModel.SetMultimediaFolderSelected();
        }

        private void Page_Unloaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.OnPageUnloaded();
        }

        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            ViewModel.LoadThumbnailStart();
            ViewModel.RefreshAllQuantityFilesSelected();
        }

        private void SelecteAllCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            bool isSelected = (sender as global::Microsoft.UI.Xaml.Controls.CheckBox)?.IsChecked ?? false;
            ViewModel.OnSelecteAll(isSelected);
        }

        private void AudioItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {   
            ViewModel.OnMultimediaItemChecked();
        }

        private void FolderItemRadioButton_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is FrameworkElement element && element.DataContext is MultimediaFolder folder)
            {
                if (ViewModel.SelectedMultimediaFolder != folder)
                {
                    ViewModel.SelectedMultimediaFolder = folder;
                }
            }
        }

        private void FolderItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {          
            if (sender is FrameworkElement element && element.DataContext is MultimediaFolder folder)
            {
                bool isSelected = (sender as CheckBox)?.IsChecked ?? false;
                ViewModel.OnFolderItemChecked(folder, isSelected);
            }
        }

        private void AudioExtListView_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ListView? listView = sender as ListView;
            if (listView != null)
            {
                ViewModel.UpdateScrollViewer(listView);
            }
        }
    }
}
