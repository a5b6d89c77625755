/*
 * Code-behind for the failed-restore page: arriving on it makes the view model fill its data, and
 * tapping a category detail hands that category to the view model for navigation.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Restore.Result
{
    [RestoreResultPage]
    public sealed partial class RestoreFailedPage : AbstractRestoreFailedPage
    {
        public RestoreFailedPage()
        {
            InitializeComponent();
        }

        private void CategoryDetail_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The tapped element's DataContext holds the item, and a context that is not a
            // CategoryBackedUp yields null here.
            CategoryBackedUp category = (sender as FrameworkElement).DataContext as CategoryBackedUp;
            ViewModel.NavigateToPage(category);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            ViewModel.FillData();
        }
    }
}
