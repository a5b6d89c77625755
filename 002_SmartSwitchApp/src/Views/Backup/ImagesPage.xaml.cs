/*
 * Code-behind for a backup page that shows image folders and their images, and passes each UI
 * event on to the view model. Loading fetches category data and picks a folder, navigating in
 * starts thumbnails and recounts the selected files, and click handlers change folder or item
 * selection.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class ImagesPage : AbstractImagesPage
{
    public ImagesPage()
    {
        InitializeComponent();
    }

    #region eventos
    private void Page_Loaded(object sender, RoutedEventArgs e) {
        ViewModel.LoadCategoryData();
        ViewModel.SetMultimediaFolderSelected();
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e) {
        ViewModel.OnPageUnloaded();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e) {
        ViewModel.LoadThumbnailStart();
        ViewModel.RefreshAllQuantityFilesSelected();
    }

    private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e) {
        // A null sender or a null IsChecked counts as checked, so select-all is applied.
        ViewModel.OnSelecteAll(((CheckBox)sender)?.IsChecked ?? true);
    }

    private void ImageItemCheckBox_Click(object sender, RoutedEventArgs e) {
        ViewModel.OnMultimediaItemChecked();
    }

    private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e) {
        var senderElement = sender as FrameworkElement;
        if (senderElement != null) {
            var item = senderElement.DataContext as MultimediaFolder;
            // A click on the folder that is already selected is skipped, so the view model setter
            // runs only on a real change.
            if (item != null && item != ViewModel.SelectedMultimediaFolder) {
                ViewModel.SelectedMultimediaFolder = item as MultimediaFolder;
            }
        }
    }

    private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e) {
        var senderElement = sender as FrameworkElement;
        if (senderElement != null) {
            var item = senderElement.DataContext as MultimediaFolder;
            if (item != null) {
                // As with select-all, a null IsChecked counts as checked.
                ViewModel.OnFolderItemChecked(item, ((CheckBox)senderElement)?.IsChecked ?? true);
            }
        }
    }

    private void ImageGridView_Loaded(object sender, RoutedEventArgs e) {
        var grid = sender as GridView;
        if(grid != null) {
            // Senders that are not a GridView are ignored.
            ViewModel.UpdateScrollViewer(grid);
        }
    }
    #endregion

}
