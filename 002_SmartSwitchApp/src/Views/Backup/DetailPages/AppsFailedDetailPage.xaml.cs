/*
 * Page code-behind that hands all its work to the inherited view model: content is filled on each
 * navigation to the page, and the command bar's back button navigates back.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using System;

namespace SmartSwitchApp.Views.Backup.DetailPages;

[BackupResultPage]
public sealed partial class AppsFailedDetailPage : AbstractAppsFailedDetailPage
{
    public AppsFailedDetailPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        ViewModel.FillContent();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
}
