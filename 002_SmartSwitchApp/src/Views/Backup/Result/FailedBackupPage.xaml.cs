/*
 * Shows the failed-backup result page and keeps the category list's scroll offset in the view
 * model, so returning from a category's detail page restores the list where the user left it.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Backup.Result;

[BackupResultPage]
public sealed partial class FailedBackupPage
{
    public FailedBackupPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // Only a fresh navigation resets to the top; coming back through history keeps the saved
        // offset.
        if (e.NavigationMode == NavigationMode.New)
        {
            ViewModel.OffsetCurrentScroll = 0;
        }
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // Refreshes the result data before scrolling.
        ViewModel.UpdateResultData();
        FailedCategoryScrollViewer?.ScrollToVerticalOffset(ViewModel.OffsetCurrentScroll);
        FailedCategoryScrollViewer?.UpdateLayout();
    }

    private void CategoryDetail_Tapped(object sender, TappedRoutedEventArgs e)
    {
        // Saves the offset before leaving; 0 when the scroll viewer is absent.
        ViewModel.OffsetCurrentScroll = FailedCategoryScrollViewer?.VerticalOffset ?? 0;

        var element = sender as FrameworkElement;
        var category = element!.DataContext as CategoryBackedUp;
                    
        ViewModel.NavigateToPage(category!.Category, false);
    }
}
