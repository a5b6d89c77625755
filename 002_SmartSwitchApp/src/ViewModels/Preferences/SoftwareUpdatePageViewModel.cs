/*
 * Backs the software update preferences page, which has a pre-download checkbox and a list of
 * target devices. LoadSettingData copies both from the preference service's current setting, and
 * SaveSettingData writes the device list back. The checkbox writes through to the setting on every
 * set, including the one LoadSettingData makes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.IServices;

namespace SmartSwitchApp.ViewModels.Preferences
{
    public partial class SoftwareUpdatePageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IPreferenceService _preferenceInformation;
        private ObservableCollection<TargetDevice> _targetDevices;
        private bool _softwareUpdateCheckBoxIsChecked;
        private bool _isNoData;

        public SoftwareUpdatePageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IPreferenceService preferenceInformation)
        {
            InitializeBase();
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _preferenceInformation = preferenceInformation;
            TargetDevices = new ObservableCollection<TargetDevice>();
        }

        public void LoadSettingData()
        {
            SoftwareUpdateCheckBoxIsChecked = _preferenceInformation.CurrentSetting.LastestSoftwarePreDownload;
            // A null stored list becomes an empty collection, so Count and the bindings have an
            // object to work with.
            TargetDevices = _preferenceInformation.CurrentSetting.PreDownloadTargetDevices ?? new ObservableCollection<TargetDevice>();
            // IsNoData is computed only here, so later changes to TargetDevices leave it
            // unchanged.
            IsNoData = TargetDevices.Count <= 0;
        }

        public void SaveSettingData()
        {
            // The list is written back only when pre-download is on and there is at least one
            // device. Otherwise the stored list is left as it was.
            if (SoftwareUpdateCheckBoxIsChecked && TargetDevices.Count > 0)
            {
                _preferenceInformation.CurrentSetting.PreDownloadTargetDevices = TargetDevices;
            }
        }

        public ObservableCollection<TargetDevice> TargetDevices
        {
            get
            {
                return _targetDevices;
            }
            set
            {
                SetProperty(ref _targetDevices, value);
            }
        }

        public bool SoftwareUpdateCheckBoxIsChecked
        {
            get
            {
                return _softwareUpdateCheckBoxIsChecked;
            }
            set
            {
                SetProperty(ref _softwareUpdateCheckBoxIsChecked, value);
                // Writes through immediately, so the setting changes without any call to
                // SaveSettingData.
                _preferenceInformation.CurrentSetting.LastestSoftwarePreDownload = _softwareUpdateCheckBoxIsChecked;
            }
        }

        public bool IsNoData
        {
            get
            {
                return _isNoData;
            }
            set
            {
                SetProperty(ref _isNoData, value);
            }
        }
    }
}
