/*
 * Code-behind for a backup page of image folders and items, forwarding every load, navigation and
 * click event to its view model, which holds the category data, folder selection, checked items
 * and thumbnail loading. The page keeps no state of its own: it reads checkbox states and the
 * clicked element's bound folder and passes them on.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Backup
{
    [SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class ImagesExtPage : AbstractImagesExtPage
    {
        public ImagesExtPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.LoadCategoryData();
            ViewModel.SetMultimediaFolderSelected();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnPageUnloaded();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Runs on each navigation to the page, separately from Loaded, restarting thumbnail
            // loading and recomputing the selected-file counts.
            ViewModel.LoadThumbnailStart();
            ViewModel.RefreshAllQuantityFilesSelected();
        }

        private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // A failed cast or an indeterminate (null) IsChecked both pass false.
            bool isChecked = (sender as CheckBox)?.IsChecked ?? false;
            ViewModel.OnSelecteAll(isChecked);
        }

        private void ImageItemCheckBox_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.OnMultimediaItemChecked();
        }

        private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Assigns only when a different folder is clicked, so re-clicking the selected one
            // never calls the setter.
            if (sender is FrameworkElement element
                && element.DataContext is MultimediaFolder folder
                && ViewModel.SelectedMultimediaFolder != folder)
            {
                ViewModel.SelectedMultimediaFolder = folder;
            }
        }

        private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement element && element.DataContext is MultimediaFolder folder)
            {
                // A null IsChecked is treated as unchecked.
                bool isChecked = (element as CheckBox)?.IsChecked ?? false;
                ViewModel.OnFolderItemChecked(folder, isChecked);
            }
        }

        private void ImageExtGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a GridView sender is passed on, and only after it has loaded.
            if (sender is GridView gridView)
            {
                ViewModel.UpdateScrollViewer(gridView);
            }
        }
    }
}
