/*
 * Code-behind for the restore progress shell. On each arrival it gives its frame to the view model
 * and then navigates that frame to the page type passed as the navigation parameter.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Restore.Dialogs;
using SmartSwitchApp.Views.Restore.Progress;
using System;

namespace SmartSwitchApp.Views
{
    [RestoreProgressPage]
    public sealed partial class RestoreProgressShellPage : AbstractRestoreProgressShellPage
    {
        public RestoreProgressShellPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Navigate to our desired page
            this.ViewModel.ChangeFrame(FrameHostRestoreProgress);

            Type desiredPage = e.Parameter as Type;
            // A parameter that isn't a Type leaves the inner frame unchanged. A type equal to the
            // page being left is swapped for RestoreInProgressPage.
            if (desiredPage != null)
            {
                // If we are in a loop, Go to our landing page
                if (e.SourcePageType == desiredPage)
                {
                    desiredPage = typeof(RestoreInProgressPage);
                }
                this.ViewModel.NavigateToPage(desiredPage);
            }
        }
    }
}
