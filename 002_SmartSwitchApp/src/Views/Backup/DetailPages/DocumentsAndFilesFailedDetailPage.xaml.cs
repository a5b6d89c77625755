/*
 * Shows failed documents-and-files backup items: construction fills the view model's list, and the
 * command bar's back event asks the view model to navigate back.
 */
using System;

namespace SmartSwitchApp.Views.Backup.DetailPages
{
    [SmartSwitchApp.Attributes.PageAttributes.BackupResultPage]
    public sealed partial class DocumentsAndFilesFailedDetailPage : AbstractDocumentsAndFilesFailedDetailPage
    {
        public DocumentsAndFilesFailedDetailPage()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the list is filled once per page instance,
            // after its XAML is loaded.
            ViewModel.UpdateItemsListDocumentAndFile();
        }

        private void CommandBar_BackButtonEvent(object sender, EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }
    }
}
