/*
 * Code-behind for a backup page that hands its UI events to the view model: on load it fills
 * category data and flags the current folder as selected, on navigation it refreshes the
 * selected-file counts, and clicks on check boxes and radio buttons pass on the clicked folder or
 * the check state. Folder items are found through the clicked element's DataContext.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class DocumentsAndFilesExtPage : AbstractDocumentsAndFilesExtPage
{
    public DocumentsAndFilesExtPage()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.LoadCategoryData();
        ViewModel.SelectedMultimediaFolder.IsSelected = true;
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        ViewModel.RefreshAllQuantityFilesSelected();
    }

    private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e)
    {
        // A null or indeterminate IsChecked counts as unchecked, so select-all turns on only for a
        // definite true.
        var newState = (sender as CheckBox)?.IsChecked == true;
        ViewModel.OnSelecteAll(newState);
    }

    private void DocFilesItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.OnMultimediaItemChecked();
    }

    private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement element)
        {
            if (element.DataContext is MultimediaFolder multimediaFolder)
            {
                // A click on the folder that is already current assigns nothing.
                if (ViewModel.SelectedMultimediaFolder != multimediaFolder)
                {
                    ViewModel.SelectedMultimediaFolder = multimediaFolder;
                }
            }
        }
    }

    private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement element)
        {
            if (element.DataContext is MultimediaFolder multimediaFolder)
            {
                // The same null-as-false rule applies to each folder's check state.
                var newState = (sender as CheckBox)?.IsChecked == true;
                ViewModel.OnFolderItemChecked(multimediaFolder, newState);
            }
        }
    }
}
