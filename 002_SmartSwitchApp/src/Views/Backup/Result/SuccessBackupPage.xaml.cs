/*
 * Shows the successful backup result list and keeps its vertical scroll position across visits to
 * a category's detail page. The offset is saved in the view model when a category is tapped,
 * restored when the page loads, and reset only on a new forward navigation.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using Samsung.OneUI.WinUI.Utils.Extensions;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Views.Backup.Result
{
    /// <summary>
    /// Pagina ritorno di successo del backup
    /// </summary>
    [BackupResultPage]
    public sealed partial class SuccessBackupPage : AbstractSuccessBackupPage
    {
        public SuccessBackupPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Back navigation keeps the saved offset so the list returns to where the user left
            // it, while a new visit starts at the top.
            if(e.NavigationMode == NavigationMode.New)
            {
                ViewModel.OffsetCurrentScroll = 0;
            }
        }

        /// <summary>
        /// Pagina caricata
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateResultData();

            // Ripristinio lo scroll della listview
            SuccessCategoryListView.GetScrollViewer()?.ScrollToVerticalOffset(ViewModel.OffsetCurrentScroll);
        }

        private void CategoryDetail_Tapped(object sender, TappedRoutedEventArgs e)
        {
            ScrollViewer scrollViewer = SuccessCategoryListView?.GetScrollViewer();
            // Falls back to 0 when the list has no scroll viewer.
            ViewModel.OffsetCurrentScroll = scrollViewer?.VerticalOffset ?? 0;

            var backedUpCategory = (sender as FrameworkElement)?.DataContext as CategoryBackedUp;
            ViewModel.NavigateToPage(backedUpCategory!.Category, true);
        }
    }
}
