/*
 * A backup-result page that builds its UI, then fills the view model's failed and no-data item
 * lists from the view model's own getters; the back-button handler leaves navigation to the view
 * model.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using Windows.Foundation.Collections;

namespace SmartSwitchApp.Views.Backup.DetailPages;

[BackupResultPage]
public sealed partial class CallAndContactsFailedDetailPage : AbstractCallAndContactsFailedDetailPage
{
    public CallAndContactsFailedDetailPage()
    {
        InitializeComponent();
        // The lists are fetched once, at construction.
        ViewModel.FailedItemList = ViewModel.GetFailedItemList();
        ViewModel.NodataItemList = ViewModel.GetNodataItemList();
    }

    private void CommandBar_BackButtonEvent(object? sender, EventArgs e)
    {
        ViewModel.NavigateGoBack();
    }
}
