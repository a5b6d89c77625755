/*
 * Backup result page that fills its view model's backed-up item list and sends back-button presses
 * to view-model navigation.
 */
using System;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using Page=Microsoft.UI.Xaml.Controls.Page;

namespace SmartSwitchApp.Views.Backup.DetailPages;

[BackupResultPage]
public sealed partial class DocumentsAndFilesDetailPage
{
    public DocumentsAndFilesDetailPage()
    {
        InitializeComponent();
        // The list is filled once, during construction, after InitializeComponent.
        ViewModel.ItemBackedUpList = ViewModel.GetItemBackedUpList();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        // Back navigation goes through the view model.
        ViewModel.NavigateGoBack();
    }
}
