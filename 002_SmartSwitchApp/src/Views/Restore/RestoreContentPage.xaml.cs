/*
 * Code-behind for a restore page. Navigating with a BackupDataItem shows the page and asks the
 * view model to load it; any other parameter hides the page. Checkbox and tap handlers pass
 * selection changes and category navigation to the view model, which holds the selection state.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Restore
{
    [SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreContentPage : AbstractRestoreContentPage
    {
        public RestoreContentPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.Parameter is BackupDataItem backupDataItem)
            {
                Visibility = Visibility.Visible;
                // The second argument is true for every navigation mode except Back.
                ViewModel.LoadingData(backupDataItem, e.NavigationMode != NavigationMode.Back);
                return;
            }

            // Clearing the loading flag here keeps a hidden page from showing a loading state.
            ViewModel.IsLoadingData = false;
            Visibility = Visibility.Collapsed;
        }

        private void CheckBoxAll_Click(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                // An indeterminate (null) IsChecked counts as false, so all items are cleared.
                ViewModel.SelectAll(checkBox.IsChecked.GetValueOrDefault());
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            BackupCategoryItem categoryItem = (sender as CheckBox).DataContext as BackupCategoryItem;
            // Categories that are unsupported or not bound to a BackupCategoryItem are ignored.
            if (categoryItem != null && categoryItem.IsSupported)
            {
                categoryItem.Selected = !categoryItem.Selected;
                ViewModel.UpdateCategorySelection(categoryItem.Category, categoryItem.Selected);
                ViewModel.UpdateAllSelectedFilesTextboxState();
                // The select-all flag is recomputed after the category's selection has been
                // updated.
                ViewModel.IsSelectAllChecked = ViewModel.IsSelectAll();
                if (categoryItem.Selected)
                {
                    // Size and description are refreshed only when a category becomes selected.
                    ViewModel.UpdateCategoryItemSize(categoryItem);
                    ViewModel.UpdateCategoryItemDecription(categoryItem);
                }
            }
        }

        private void CategoryDetail_Tapped(object sender, TappedRoutedEventArgs e)
        {
            BackupCategoryItem categoryItem = (sender as FrameworkElement).DataContext as BackupCategoryItem;
            ViewModel.NavigateToPage(categoryItem.Category);
        }
    }
}
