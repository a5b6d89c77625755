/*
 * Code-behind for a video backup page that forwards lifecycle, checkbox, radio-button and grid
 * events to the view model, which holds the selection and loading state. Loading fetches category
 * data and then marks the selected folder, while navigating in starts thumbnail loading and
 * recounts the selected files.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

[Attributes.PageAttributes.BackupPage]
public sealed partial class VideosPage : AbstractVideosPage
{
    public VideosPage()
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
        ViewModel.LoadThumbnailStart();
        ViewModel.RefreshAllQuantityFilesSelected();
    }

    private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e)
    {
        // IsChecked is nullable, so comparing it with true turns unchecked, indeterminate and a
        // sender that is not a CheckBox into false.
        var isChecked = (sender as CheckBox)?.IsChecked == true;
        ViewModel.OnSelecteAll(isChecked);
    }

    private void VideoItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.OnMultimediaItemChecked();
    }

    private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
    {
        // The clicked item's DataContext supplies the folder, and clicking the folder that is
        // already selected skips the assignment, so the view model's setter runs only on a real
        // change.
        if (sender is FrameworkElement { DataContext: MultimediaFolder folder } && ViewModel.SelectedMultimediaFolder != folder)
        {
            ViewModel.SelectedMultimediaFolder = folder;
        }
    }

    private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: MultimediaFolder multimediaFolder } _)
        {
            var isChecked = (sender as CheckBox)?.IsChecked == true;
            ViewModel.OnFolderItemChecked(multimediaFolder, isChecked);
        }
    }

    private void VideoGridView_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is GridView gridView)
        {
            ViewModel.UpdateScrollViewer(gridView);
        }
    }
}
