/*
 * Code-behind for the contacts page of the sync preferences. The hyperlinks open the shared
 * folder-selection and target-selection pages, tagged with the contact item type. Navigation
 * events load and save the page state through the view model. The radio buttons and the direction
 * combo box pass the user's choices to the view model.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Sync;

[SyncPreferencesPage]
public sealed partial class SyncPreferencesContactsPage : AbstractSyncPreferencesContactsPage
{
    public SyncPreferencesContactsPage()
    {
        InitializeComponent();
    }

    private void SelectFolder_Hyperlink_Button_Click(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        // The Contact item type tells the shared folder-selection page which kind of items it is
        // choosing folders for.
        ViewModel.NavigateToPage(typeof(SyncPreferencesSelectFolderPage), Core.Models.OutlookSync.SyncItemType.Contact);
    }

    private void SelectTarget_Hyperlink_Button_Click(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        ViewModel.NavigateToPage(typeof(SyncPreferencesSelectTargetPage), Core.Models.OutlookSync.SyncItemType.Contact);
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        // Saving the state on the way out lets the next OnNavigatedTo restore it.
        ViewModel.SetCurrentSyncUIStatusToSyncPrefShell();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        ViewModel.GetCurrentSyncUIStatusFromSyncPrefShell();
    }

    private void RadioButtonAll_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.IsSelectedAll = true;
        // Status can be null, so the flag is mirrored into it only when it exists.
        if (ViewModel.Status != null)
        {
            ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
        }
    }

    private void RadioButtonFolder_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.IsSelectedAll = false;
        if (ViewModel.Status != null)
        {
            ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
        }
        // Choosing folder mode refreshes the selected folder details.
        ViewModel.UpdateSelectedFolderInfo();
    }

    private void SyncDirectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        ViewModel.UpdateSyncDirection();
    }
}
