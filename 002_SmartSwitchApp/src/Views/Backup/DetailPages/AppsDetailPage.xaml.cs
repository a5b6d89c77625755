/*
 * Backs the apps backup detail page: each navigation to it asks the view model to load the
 * backed-up item list, and the command bar back button hands navigation to the view model.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;
using System;

namespace SmartSwitchApp.Views.Backup.DetailPages
{
    [BackupResultPage]
    public sealed partial class AppsDetailPage : AbstractAppsDetailPage
    {
        public AppsDetailPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The null-forgiving operator assumes the view model is already set whenever
            // navigation reaches this page.
            ViewModel!.GetItemBackedUpList();
        }

        private void CommandBar_BackButtonEvent(object sender, EventArgs e)
        {
            ViewModel!.NavigateGoBack();
        }
    }

    /// <summary>
    /// An empty abstract base that ties a page to the failed-apps detail view model.
    /// </summary>
    public abstract class AbstractAppsFailedDetailPage : BindedPage<AppsFailedDetailPageViewModel>
    {
        protected AbstractAppsFailedDetailPage()
        {
        }
    }
}
