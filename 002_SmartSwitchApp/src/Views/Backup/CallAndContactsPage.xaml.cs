/*
 * Code-behind for a backup page: when the page loads it asks the view model for category data, and
 * tapping a contact row clears the view model's selection before marking that contact selected.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Backup;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class CallAndContactsPage : AbstractCallAndContactsPage
{
    public CallAndContactsPage()
    {
        InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.LoadCategoryData();
    }

    private void ContactSelected_Tapped(object sender, TappedRoutedEventArgs e)
    {
        // The Grid cast throws if the sender is any other element; a tap whose DataContext is not
        // a CallAndContact changes nothing.
        if (((Grid)sender).DataContext is CallAndContact contact)
        {
            ViewModel.ClearSelected();
            contact.Selected = true;
        }
    }
}
