using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;

namespace SmartSwitchApp.Views.Sync
{
    /// <summary>
    /// Gives the conflict page its view model type through BindedPage.
    /// </summary>
    public abstract class AbstractSyncConflictPage : BindedPage<SyncConflictViewModel>
    {
        protected AbstractSyncConflictPage() { }
    }

    /// <summary>
    /// Opened over the sync page while a sync waits on a conflict: the user keeps the device's
    /// version or Outlook's, given back as the direction that wins.
    /// </summary>
    [SyncPage]
    public sealed partial class SyncConflictPage : AbstractSyncConflictPage
    {
        public SyncConflictPage()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateResult((int)(ViewModel.bDeviceChecked ? SyncDirection.SYNCDIR_DEVICE_TO_PC : SyncDirection.SYNCDIR_PC_TO_DEVICE));
        }
    }
}
