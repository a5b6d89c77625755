/*
 * Code-behind for a backup page that lists document folders and their files. It forwards page
 * load, navigation and checkbox or radio-button clicks to the inherited ViewModel, which holds all
 * selection state. On load it fills category data and then marks the current folder as selected.
 * On each navigation it recounts the selected files.
 */
namespace SmartSwitchApp.Views.Backup
{
    [global::SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class DocumentsAndFilesPage : global::SmartSwitchApp.Views.Backup.AbstractDocumentsAndFilesPage
    {
        public DocumentsAndFilesPage()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.LoadCategoryData();
            // Must come after LoadCategoryData; if SelectedMultimediaFolder is still null here,
            // this access throws.
            ViewModel.SelectedMultimediaFolder.IsSelected = true;
        }

        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            ViewModel.RefreshAllQuantityFilesSelected();
        }

        private void SelecteAllCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
           if (sender is global::Microsoft.UI.Xaml.Controls.CheckBox checkBox)
            {
                // A null (indeterminate) checkbox state is treated as unchecked.
                bool isChecked = checkBox.IsChecked ?? false;
                ViewModel.OnSelecteAll(isChecked);
            }
        }

        private void DocFilesItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.OnMultimediaItemChecked();
        }

        private void FolderItemRadioButton_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is global::Microsoft.UI.Xaml.FrameworkElement element && element.DataContext is global::SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder)
            {
                // Assigns only when a different folder is clicked, so re-clicking the current
                // folder leaves the property untouched.
                if (ViewModel.SelectedMultimediaFolder != folder)
                {
                    ViewModel.SelectedMultimediaFolder = folder;
                }
            }
        }

        private void FolderItemCheckBox_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            if (sender is global::Microsoft.UI.Xaml.FrameworkElement element && element.DataContext is global::SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder)
            {
                // Needs both the folder from the item's DataContext and the CheckBox's own state;
                // otherwise the click is ignored.
                if (sender is global::Microsoft.UI.Xaml.Controls.CheckBox checkBox)
                {
                    bool isChecked = checkBox.IsChecked ?? false;
                    ViewModel.OnFolderItemChecked(folder, isChecked);
                }
            }
        }
    }
}
