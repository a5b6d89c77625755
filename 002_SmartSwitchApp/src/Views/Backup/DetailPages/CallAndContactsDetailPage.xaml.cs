/*
 * Code-behind for a backup detail page that hands view-model calls to page events: the constructor
 * fills the backed-up item list, loading passes the XamlRoot, the back event navigates back, and
 * the save button runs the CSV save.
 */
using CommunityToolkit.WinUI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.ViewModels.Backup.Detail;
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace SmartSwitchApp.Views.Backup.DetailPages;

[BackupResultPage]
public sealed partial class CallAndContactsDetailPage : AbstractCallAndContactsDetailPage
{
    public CallAndContactsDetailPage()
    {
        InitializeComponent();
        ViewModel.ItemBackedUpList = ViewModel.GetItemBackedUpList();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // XamlRoot is only set once the page is in the visual tree, so this waits for Loaded
        // rather than running in the constructor.
        ViewModel.SetXamlRoot(this.XamlRoot);
    }

    private void SaveContactButton_Click(object sender, RoutedEventArgs e)
    {
        // Runs the save on a thread-pool thread, so the click handler returns at once without
        // waiting for it.
        Task.Run(() =>
        {
            ViewModel.SaveToCSVFile();
        });
    }
}
