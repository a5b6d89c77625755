/*
 * Code-behind for an audio backup selection page that hands its lifecycle and control events to
 * the view model. Loading fetches category data and marks the selected folder, navigating here
 * starts thumbnail loading and recounts selected files, and unloading notifies the view model.
 * Click handlers read the clicked folder from the control's DataContext and its check state.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class AudioPage : AbstractAudioPage
{
    public AudioPage()
    {
        this.InitializeComponent();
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
        // A null IsChecked, or a sender that is not a CheckBox, counts as unchecked.
        var isChecked = (sender as CheckBox)?.IsChecked ?? false;
        ViewModel.OnSelecteAll(isChecked);
    }

    private void AudioItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.OnMultimediaItemChecked();
    }

    private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
    {
        // Clicks on elements not bound to a MultimediaFolder are ignored.
        if (sender is FrameworkElement fe && fe.DataContext is MultimediaFolder folder)
        {
            // Re-clicking the current folder leaves the selection unassigned.
            if (ViewModel.SelectedMultimediaFolder != folder)
            {
                ViewModel.SelectedMultimediaFolder = folder;
            }
        }
    }

    private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement fe && fe.DataContext is MultimediaFolder folder)
        {
            var isChecked = (fe as CheckBox)?.IsChecked ?? false;
            ViewModel.OnFolderItemChecked(folder, isChecked);
        }
    }

    private void AudioListView_Loaded(object sender, RoutedEventArgs e)
    {
        // The list view is passed on only once loaded, and only if the sender is a ListView.
        if (sender is ListView audioListView)
        {
            ViewModel.UpdateScrollViewer(audioListView);
        }
    }
}
