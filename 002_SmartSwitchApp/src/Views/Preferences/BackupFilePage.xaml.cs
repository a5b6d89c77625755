/*
 * Preferences page that lists backup files and passes user actions to its view model. The delete
 * and folder-location buttons open popups anchored to this page's XamlRoot, tapping a backup opens
 * its detail page, and checkbox clicks recount the selected items. The data is reloaded each time
 * the page is entered, except when returning by Back.
 */
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Preferences
{
    [SmartSwitchApp.Attributes.PageAttributes.PreferencesPage]
    public sealed partial class BackupFilePage : AbstractBackupFilePage
    {
        public BackupFilePage()
        {
            InitializeComponent();
        }

        private async void DeleteBackupButton_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.ShowPopupForDeleteBackupData(XamlRoot);
        }

        private async void BackupFolderLocationButton_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.ChangeBackupFolderLocationLink(XamlRoot);
        }

        private void BackupDetail_Tapped(object sender, TappedRoutedEventArgs e)
        {
            BackupInfo backupFile = (sender as FrameworkElement).DataContext as BackupInfo;
            // The tapped entry is matched by BackupLocation, so the view model's own list instance
            // is the one passed on. If no entry matches, IndexOf gets null, returns -1, and no
            // navigation happens.
            int index = ViewModel.BackupFiles.IndexOf(ViewModel.BackupFiles.FirstOrDefault(x => x.BackupLocation == backupFile.BackupLocation));
            if (index != -1)
            {
                ViewModel.NavigateToPage(typeof(EncryptedBackupItemsPage), ViewModel.BackupFiles[index]);
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Returning by Back skips this reload. Backup files load first, so the checked count
            // refreshes against the current list.
            if (e.NavigationMode != NavigationMode.Back)
            {
                ViewModel.SetBackupFilesData();
                ViewModel.LoadSettingData();
                ViewModel.RefreshCheckedItemsQuantity();
            }
        }

        private void SelectMenuItemCheckBox_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.RefreshCheckedItemsQuantity();
        }
    }
}
