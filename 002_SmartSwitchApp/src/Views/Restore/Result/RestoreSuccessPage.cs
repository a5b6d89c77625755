/*
 * Shows a successful restore: tapping a category row hands its bound data item to the view model
 * for navigation, and arriving at the page fills view-model data except on back navigation.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Restore.Result;

[RestoreResultPage]
public sealed partial class RestoreSuccessPage : AbstractRestoreSuccessPage
{
    public RestoreSuccessPage() => InitializeComponent();

    private void CategoryDetail_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
    {
        // If the tapped element's DataContext is not a CategoryBackedUp, `as` yields null and null
        // is passed on.
        var categoryBackedUp = (sender as FrameworkElement)!.DataContext as CategoryBackedUp;
        ViewModel.NavigateToPage(categoryBackedUp);
    }

    protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
    {
        // Returning via Back skips FillData, so existing view-model data is not reloaded.
        if (e.NavigationMode != Microsoft.UI.Xaml.Navigation.NavigationMode.Back)
        {
            ViewModel.FillData();
        }
    }
}
