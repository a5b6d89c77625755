/*
 * Backs the page shown after a backup is cancelled. Initialize builds the title by inserting the
 * device manager's device name into the localized cancel message. NavigateToPage forwards a page
 * type to the navigation service, and ResetVariable sets the item service's current backup/restore
 * action to -1.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Globalization;

namespace SmartSwitchApp.ViewModels.Backup.Progress
{
    public class BackupProgressCancelledPageViewModel : TransientViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IDeviceManager _deviceManager;
        private readonly IItemService _itemService;

        private string _backupProgressCancelledPageTitle;
        public string BackupProgressCancelledPageTitle
        {
            get => _backupProgressCancelledPageTitle;
            private set => SetProperty(ref _backupProgressCancelledPageTitle, value);
        }

        public BackupProgressCancelledPageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IItemService itemService)
        {
            _navigationService = navigationService;
            _deviceManager = deviceManager;
            _itemService = itemService;

            InitializeBase();
        }

        protected override void Initialize()
        {
            BackupProgressCancelledPageTitle = string.Format(CultureInfo.CurrentCulture, "MSG_BackupCancel".GetLocalized(), _deviceManager.GetDeviceName());
        }

        public void NavigateToPage(Type page)
        {
            // Both extra arguments are null, so the target page receives no parameter.
            _navigationService.NavigateToType(page, null, null);
        }

        public void ResetVariable()
        {
            // -1 is written as the current action value; which pages read it is decided by the
            // item service.
            _itemService.SetCurrentBnRAction(-1);
        }
    }
}
