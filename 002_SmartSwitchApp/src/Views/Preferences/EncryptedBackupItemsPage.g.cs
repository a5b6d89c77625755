#pragma warning disable 1591

#nullable enable
using System;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Preferences
{
    /// <summary>
    /// EncryptedBackupItemsPage.
    /// </summary>
    [global::SmartSwitchApp.Attributes.PageAttributes.PreferencesPage]
    public sealed partial class EncryptedBackupItemsPage :
        global::SmartSwitchApp.Views.Preferences.AbstractEncryptedBackupItemsPage
    {
        /// <summary>
        /// EncryptedBackupItemsPage Constructor
        /// </summary>
        public EncryptedBackupItemsPage()
        {
            this.InitializeComponent();
        }        
        private void ViewBackupFolderButton_Click(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            ViewModel.OpenFolderLocation();
        }

        /// <inheritdoc cref="global::Microsoft.UI.Xaml.Controls.Page.OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs)"/>
        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            var backupInfo = e.Parameter as BackupInfo;
            if (backupInfo != null)
            {
                ViewModel.SetBackupFileData(backupInfo);
            }
        }

        private void CommandBar_BackButtonEvent(object sender, EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }

        private void CategoryDetail_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            var viewModel = (sender as FrameworkElement).DataContext as CategoryBackedUp;
            BackupCategoryDetail backupCategoryDetail = new BackupCategoryDetail
            {
                Category = viewModel.Category,
                DateTime = ViewModel.BackupFile.DateTime,
                DeviceName = ViewModel.BackupFile.DeviceName,
                SetItemType = ViewModel.UIItemBackedUps[viewModel.Category],
            };

            ViewModel.NavigateToPage(typeof(BackupItemsDetailPage), (backupCategoryDetail, ViewModel.BackupFile.BackupLocation));
        }
    }
}

#pragma warning restore 1591
