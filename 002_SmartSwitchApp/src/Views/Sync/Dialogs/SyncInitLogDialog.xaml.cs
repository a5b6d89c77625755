/*
 * A dialog page that tells its host, through the OnCheckBoxChecked callback, whether any of the
 * contact, calendar or task options in its view model is selected, and rechecks this on every
 * checkbox click.
 */
using System;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Sync.Dialogs
{
    public sealed partial class SyncInitLogDialog : Page
    {
        public Action<bool>? OnCheckBoxChecked { get; set; }

        public readonly ViewModels.Sync.Dialog.SyncInitLogDialogViewModel ViewModel = new();

        public SyncInitLogDialog()
        {
            InitializeComponent();
        }

        private void CheckBox_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            UpdateStatusSelected();
        }

        public void UpdateStatusSelected()
        {
            var status = ViewModel.ContactSelected || ViewModel.CalendarSelected || ViewModel.TaskSelected;
            // With no callback assigned, the result is dropped.
            OnCheckBoxChecked?.Invoke(status);
        }
    }
}
