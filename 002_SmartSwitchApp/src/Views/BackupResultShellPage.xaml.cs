/*
 * Code-behind for the backup result page, which shows a menu list beside a frame. On load it hands
 * the frame to the view model, fetches the backup result and selects the first visible list item.
 * Selection changes navigate the frame to the success or failed page, resizing caps the menu
 * column's width, and confirming defers to the view model.
 */
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Backup.Result;
using System;
using Windows.UI;
using Windows.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views
{
    [BackupResultPage]
    public sealed partial class BackupResultShellPage : AbstractBackupResultShellPage
    {
        public BackupResultShellPage()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Pins the column's minimum to its width at first load so later resizing cannot shrink
            // it below that.
            MenuColumn.MinWidth = MenuColumn.ActualWidth;
            // Runs before the selection below, because setting SelectedItem fires
            // SelectionChanged, which navigates through the view model.
            ViewModel.ChangeFrame(FrameHostResult);
            ViewModel.GetBackupResult();

            foreach (var inItems in BackupResultListView.Items.OrEmptyIfNull())
            {
                var item = inItems as FrameworkElement;
                if (item.Visibility == Visibility.Visible)
                {
                    BackupResultListView.SelectedItem = inItems;
                    return;
                }
            }
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Leaves 312 px for the rest of the page; a 1000 px page gives 688, so MaxWidth
            // becomes 689.
            var width = e.NewSize.Width - 312;
            if (MenuColumn.Width.Value >= e.NewSize.Width)
            {
                MenuColumn.Width = new GridLength(width);
            }
            MenuColumn.MaxWidth = width + 1;
        }

        private void BackupResultListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Anything other than the success item, including no selection, leads to the failed
            // page.
            if (BackupResultListView.SelectedItem as FrameworkElement == SuccessedListViewItem)
            {
                ViewModel.NavigateToPage(typeof(SuccessBackupPage));
            } else
            {
                ViewModel.NavigateToPage(typeof(FailedBackupPage));

            }
        }

        private async void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.ConfirmButtonClick();
        }
    }

}
