/*
 * Presents one Outlook sync conflict between a connected device and Outlook, and returns the
 * user's choice. Initialize reads the pending conflict from the duplication popup service and
 * builds a localized description. It also fills two parallel lists of "field: value" lines, one
 * for the source data and one for the target data. UpdateResult hands the chosen result back to
 * that same service and leaves the page. Uninitialize reports a fixed result if the device has
 * dropped off by the time the page closes.
 */
using System;
using System.Globalization;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.ViewModels.Sync
{
    public class SyncConflictViewModel : TransientViewModel
    {
        public string SyncDeviceName
        {
            get => _syncDeviceName;
            private set => SetProperty(ref _syncDeviceName, value);
        }

        private string _syncDeviceName;

        public string SyncConflictDescription
        {
            get => _syncConflictDescription;
            private set => SetProperty(ref _syncConflictDescription, value);
        }

        private string _syncConflictDescription;

        public bool bDeviceChecked { get => _bDeviceChecked; set => SetProperty(ref _bDeviceChecked, value); }
        private bool _bDeviceChecked = true;

        public ObservableCollection<string> SourceDataList { get; private set; }
        public ObservableCollection<string> TargetDataList { get; private set; }

        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;

        private readonly ISyncDuplicationPopupInformation _syncDuplicationPopupService;

        public SyncConflictViewModel(
            INavigationService navigationService,
            IDeviceManager deviceManager,
            ISyncDuplicationPopupInformation syncDuplicationPopupService) 
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _syncDuplicationPopupService = syncDuplicationPopupService;
            InitializeBase();
        }

        /// <summary>
        /// The conflict is read once, at initialization, so any later change to the service's
        /// ConflictData does not reach these properties.
        /// </summary>
        protected override void Initialize()
        {
            // Transient: each conflict page gets a new view model, which reads that conflict's
            // data.
            SyncConflictData data = _syncDuplicationPopupService.ConflictData;
            SyncDeviceName = data.deviceName;
            // The phonebook label is assigned before the switch, so the default branch, which
            // covers any other store type, keeps it.
            string typeName = "MSG_Phonebook".GetLocalized();
            switch(data.type)
            {
                case OulookDataStoreType.DS_OLCONTACT:
                    typeName = "MSG_Phonebook".GetLocalized();
                    break;
                case OulookDataStoreType.DS_OLCALENDAR:
                    typeName = "MNU_Schedule1".GetLocalized();
                    break;
                case OulookDataStoreType.DS_OLTASK:
                    typeName = "MNU_TodoString".GetLocalized();
                    break;
                default :
                    break;
            }
            // The localized template gets three arguments in this order: the device name, the
            // Outlook label and the data type label. The current culture controls how they are
            // formatted.
            SyncConflictDescription = string.Format(CultureInfo.CurrentCulture, "MSG_PIMSSyncConflict".GetLocalized(), SyncDeviceName, "MNU_Outlook".GetLocalized(), typeName);

            SourceDataList = new ObservableCollection<string>();
            TargetDataList = new ObservableCollection<string>();
            // The loop runs to arrFields.Count, and the same index is used for arrSourceData and
            // arrTargetData. Both of those arrays must therefore hold at least as many entries as
            // arrFields. For example, field "Name" with source "A" and target "B" produces the
            // lines "Name: A" and "Name: B".
            for (var i = 0; i < data.arrFields.Count; i++)
            {
                SourceDataList.Add(data.arrFields[i] + ": " + data.arrSourceData[i]);
                TargetDataList.Add(data.arrFields[i] + ": " + data.arrTargetData[i]);
            }
        }

        protected override void Uninitialize()
        {
            // A result is reported here only when the device status is Disconnected. While the
            // device is connected, the result comes solely from UpdateResult.
            if(_deviceManager.GetDeviceStatus() == DeviceEvent.Disconnected)
            {
                int result = 131072;
                _syncDuplicationPopupService.UpdateResult(result);
            }
            base.Uninitialize();
        }

        public void NavigateToPage(Type page, Object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }

        /// <summary>
        /// The result is passed to the popup service before navigating back, so it has been
        /// recorded by the time the page is left.
        /// </summary>
        public void UpdateResult(int result)
        {
            _syncDuplicationPopupService.UpdateResult(result);
            _navigationService.GoBack();
        }
    }
}
