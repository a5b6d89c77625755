/*
 * Code-behind for a restore page that lists audio folders and their files, passing every user
 * action to the view model. Navigation hands its parameter to the view model to fill the page. The
 * click handlers change the selection through the view model, and all but the folder radio buttons
 * then refresh the count-and-size label.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Views.Restore
{
    [RestorePage]
    public sealed partial class RestoreAudiosPage : AbstractRestoreAudiosPage
    {
        public RestoreAudiosPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The navigation parameter is passed on unchecked, so FillContent receives whatever
            // the caller navigated with.
            ViewModel.FillContent(e.Parameter);
        }

        private void CommandBar_BackButtonEvent(object sender, EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }

        private void SelecteAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectAll();
            // Runs after SelectAll so the label reflects the new selection.
            ViewModel.UpdateCountSizeLabel();
        }

        private void AudioItemCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Recounts the selected folder's chosen files before the label update reads them.
            ViewModel.SelectedMultimediaFolder.RefreshQuantityFilesSelected();
            ViewModel.UpdateCountSizeLabel();
        }

        private void FolderItemRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the folder that is already selected leaves the selection unchanged.
            if (sender is FrameworkElement element
                && element.DataContext is MultimediaFolder folder
                && ViewModel.SelectedMultimediaFolder != folder)
            {
                ViewModel.SelectedMultimediaFolder = folder;
            }
        }

        private void FolderItemCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Microsoft.UI.Xaml.Controls.CheckBox checkBox
                && checkBox.DataContext is MultimediaFolder folder)
            {
                // An indeterminate (null) checkbox state counts as unchecked.
                ViewModel.FolderSelectedStatus(folder, checkBox.IsChecked.GetValueOrDefault());
                ViewModel.UpdateCountSizeLabel();
            }
        }

        private void AudioListView_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Microsoft.UI.Xaml.Controls.ListView listView)
            {
                // Passed only once the list view has loaded.
                ViewModel.UpdateScrollViewer(listView);
            }
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnPageUnloaded();
        }
    }
}
