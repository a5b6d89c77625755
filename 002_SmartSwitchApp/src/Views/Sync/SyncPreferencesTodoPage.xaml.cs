/*
 * Lets the user choose whether Task items sync as all items or from a chosen folder, and links to
 * pages for picking the folder and the sync target. Each radio handler sets the view model's
 * IsSelectedAll flag and copies it into Status when Status exists. On leaving, the page hands the
 * view model's sync UI status to the preferences shell, and on arrival it reads it back.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Windows.ApplicationModel.Resources;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Models.OutlookSync;

namespace SmartSwitchApp.Views.Sync
{
    [SyncPreferencesPage]
    public sealed partial class SyncPreferencesTodoPage : AbstractSyncPreferencesTodoPage
    {
        public SyncPreferencesTodoPage()
        {
            InitializeComponent();
        }

        private void SelectFolder_Hyperlink_Button_Click(Hyperlink sender, HyperlinkClickEventArgs args)
        {
            // SyncItemType.Task tells the folder page which item type the selection is for.
            ViewModel.NavigateToPage(typeof(SyncPreferencesSelectFolderPage), SyncItemType.Task);
        }

        private void SelectTarget_Hyperlink_Click(Hyperlink sender, HyperlinkClickEventArgs args)
        {
            ViewModel.NavigateToPage(typeof(SyncPreferencesSelectTargetPage), SyncItemType.Task);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Handing the status over here lets the next page's arrival read it back.
            ViewModel.SetCurrentSyncUIStatusToSyncPrefShell();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            ViewModel.GetCurrentSyncUIStatusFromSyncPrefShell();
        }

        private void RadioButtonAll_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsSelectedAll = true;
			// Status may be null, so the flag is copied only when it exists, while IsSelectedAll
			// is set either way.
			if (null != ViewModel.Status)
				ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
        }

        private void RadioButtonFolder_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsSelectedAll = false;
			if (null != ViewModel.Status)
				ViewModel.Status.bAllChecked = ViewModel.IsSelectedAll;
            // Only folder mode refreshes the selected folder info; the all-items handler does not.
            ViewModel.UpdateSelectedFolderInfo();
        }
    }
}
