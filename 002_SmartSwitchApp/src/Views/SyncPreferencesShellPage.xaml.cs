/*
 * Code-behind for a page that hosts sync-preference subpages in a frame and passes its button and
 * checkbox events to the ViewModel. On navigation in, the ViewModel reads the current sync status,
 * takes this page's frame and shows the first preference page. Checkbox clicks select an item
 * type, open its page and record its checked state.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;
using System.Threading.Tasks;

namespace SmartSwitchApp.Views;

[SyncPreferencesPage]
public sealed partial class SyncPreferencesShellPage : AbstractSyncPreferencesShellPage
{
    public SyncPreferencesShellPage()
    {
        this.InitializeComponent();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.NavigateToPage(typeof(SyncShellPage), null);
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetXamlRoot(XamlRoot);
        var gap = 24;
        // Runs after layout so ActualWidth is known; the column can then never shrink below its
        // laid-out width plus 24.
        MenuColumn.MinWidth = MenuColumn.ActualWidth + gap;
    }

    private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        var relative = 0.8;
        // Only when the menu column would fill the page does it drop to 80%: a 500-wide page with
        // a 600-wide column gets 400, and MaxWidth becomes 401.
        if (MenuColumn.Width.Value >= e.NewSize.Width)
        {
            GridLength gridLength = new GridLength(e.NewSize.Width * relative);
            MenuColumn.Width = gridLength;
        }
        MenuColumn.MaxWidth = (e.NewSize.Width * relative) + 1;
    }

    private async void SyncInitLogButton_Click(object sender, RoutedEventArgs e)
    {
        await ViewModel.ShowSyncInitLogPopup();
    }

    private async void SyncGuideButton_Click(object sender, RoutedEventArgs e)
    {
        // Without a network connection the click does nothing.
        if (ViewModel.IsNetWorkConnectionCheck())
        {
            await ViewModel.ShowSyncGuidePopup();
        }
    }

    void CheckBox_Click(object sender, RoutedEventArgs e)
    {
        var chkbox = sender as CheckBox;
        switch (chkbox.Name)
        {
            case "Contact":
                ViewModel.SelectedSyncIndex = (int)SyncItemType.Contact;
                ViewModel.NavigateToSyncPreferencePage(SyncItemType.Contact);
                ViewModel.UpdateViewModelState(SyncItemType.Contact, chkbox.IsChecked.GetValueOrDefault());
                break;
            case "Calendar":
                ViewModel.SelectedSyncIndex = (int)SyncItemType.Calendar;
                ViewModel.NavigateToSyncPreferencePage(SyncItemType.Calendar);
                ViewModel.UpdateViewModelState(SyncItemType.Calendar, chkbox.IsChecked.GetValueOrDefault());
                break;
            case "ToDo":
                ViewModel.SelectedSyncIndex = (int)SyncItemType.Task;
                ViewModel.NavigateToSyncPreferencePage(SyncItemType.Task);
                ViewModel.UpdateViewModelState(SyncItemType.Task, chkbox.IsChecked.GetValueOrDefault());
                break;
        }
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        ViewModel.GetCurrentSyncUIStatusFromSyncService();
        ViewModel.ChangeFrame(FrameHostSyncPreferences);
        ViewModel.GetFirstDisplayPreferencePage();
    }

    private void SaveSettingButton_Click(object sender, RoutedEventArgs e)
    {
        // The save runs on a background task that the handler does not await; the page returns to
        // the sync shell only when saving reports success.
        Task.Run(async () =>
        {
            if (ViewModel.SaveCurrentSyncUISetting())
            {
                ViewModel.NavigateToPage(typeof(SyncShellPage), null);
            }
            await Task.Delay(100);
        });
    }
}
