/*
 * Code-behind for a video backup page that passes page lifecycle and control clicks to the
 * inherited view model. Loading fetches category data and selects the folder; each navigation to
 * the page starts thumbnails and recounts selected files; unloading notifies the view model.
 * Selection state is kept in the view model, and handlers only read the sender and its
 * DataContext.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class VideosExtPage : AbstractVideosExtPage, IComponentConnector
{
    public VideosExtPage()
    {
        InitializeComponent();
    }

    #region events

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
        ViewModel.LoadThumbnailStart();
        ViewModel.RefreshAllQuantityFilesSelected();
    }

    private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e)
    {
        // IsChecked is a nullable bool, so an indeterminate state or a sender that is not a
        // CheckBox both count as unchecked.
        ViewModel.OnSelecteAll((sender as CheckBox)?.IsChecked == true);
    }

    private void VideoItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.OnMultimediaItemChecked();
    }

    private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement fe && fe.DataContext is Core.Models.Multimedia.MultimediaFolder clickedFolder)
        {
            // Assigning only on change means clicking the already selected folder sets nothing.
            if (ViewModel.SelectedMultimediaFolder != clickedFolder)
            {
                ViewModel.SelectedMultimediaFolder = clickedFolder;
            }
        }
    }

    private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        // Clicks whose DataContext is not a MultimediaFolder are ignored.
        if (sender is FrameworkElement fe && fe.DataContext is Core.Models.Multimedia.MultimediaFolder clickFolder)
        {
            ViewModel.OnFolderItemChecked(clickFolder, (sender as CheckBox)?.IsChecked == true);
        }
    }

    private void VideoExtGridView_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is GridView gridView)
        {
            // The grid is handed over only once it has loaded.
            ViewModel.UpdateScrollViewer(gridView);
        }
    }

    #endregion
}
