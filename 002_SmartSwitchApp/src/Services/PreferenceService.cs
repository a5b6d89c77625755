/*
 * Keeps one shared PreferenceSetting up to date from events raised by the etc service, the device
 * manager and the FUS service, subscribed to in the constructor. Loading asks the etc service for
 * the settings, and the values arrive through the subscribed handlers; saving writes through the
 * etc service and hands the FUS part to a background task. The backup path is built from the
 * stored folder and the connected device's model name.
 */
using System;
using System.Runtime.InteropServices;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    public class PreferenceService : IPreferenceService, IDependencyInjection
    {
        public PreferenceService(IEtcService etcService,
                                 IDeviceManager deviceManager,
                                 IFUSService fusService)
        {
            CurrentSetting = new PreferenceSetting();
            _etcService = etcService;
            _deviceManager = deviceManager;
            _fusService = fusService;

            _etcService.OnLoadSettingEvent += OnLoadSettingEvent;
            _etcService.OnLoadPreferenceSettingEvent += OnLoadPreferenceLoaded;
            _deviceManager.OnDeviceAllReadyEvent += OnDeviceConnected; 
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnected;
            _fusService.OnFUSModuleLoadedEvent += OnFUSModuleLoadedEvent;
        }

        public void OnLoadPreferenceLoaded(object obj)
        {
            // Only a PreferenceSettingInterop payload is applied; any other object leaves the
            // setting unchanged. The four fields are copied one by one into the existing instance,
            // so holders of CurrentSetting see the change.
            if (obj is PreferenceSettingInterop preferenceSettingInterop)
            {
                CurrentSetting.Withdrawal = preferenceSettingInterop.Withdrawal;
                CurrentSetting.BackupFolderLocation = preferenceSettingInterop.BackupFolderLocation;
                CurrentSetting.EncryptBackupData = preferenceSettingInterop.EncryptBackupData;
                CurrentSetting.EncryptedTextCase = preferenceSettingInterop.EncryptedTextCase;
            }
        }

        public void OnDeviceConnected()
        {
            // The encryption option is shown only while a device is fully ready, and hidden again
            // on disconnect.
            CurrentSetting.IsShowEncryptBackupData = true;
        }

        public void OnDeviceDisconnected()
        {
            CurrentSetting.IsShowEncryptBackupData = false;
        }

        public void LoadPreferenceSetting()
        {
            // Any return value is ignored; CurrentSetting changes only when the load handlers
            // above run.
            _etcService.GetPreferenceSetting();
        }

        public void SavePreferenceSetting()
        {
            // An empty temp path means no folder was picked, so the stored location is kept.
            if (CurrentSetting.TempSelectedFolderPath != "")
            {
                CurrentSetting.BackupFolderLocation = CurrentSetting.TempSelectedFolderPath;
            }

            _etcService.SavePreferenceSetting(CurrentSetting);

            // The FUS save runs on the thread pool and is not awaited, so this method returns
            // before it finishes and an exception there does not reach the caller.
            Task.Run(new Action(() => {
                _fusService.SaveSetting(CurrentSetting.LastestSoftwarePreDownload, CurrentSetting.PreDownloadTargetDevices);
            }));
        }

        #region Event-related Function

        private void OnLoadSettingEvent(int type, IntPtr result)
        {
            // Only type 0 is handled; its pointer is read as a BasicString whose Data becomes the
            // backup folder. Other types are ignored.
            if (type == 0)
            {
                BasicString structure = Marshal.PtrToStructure<BasicString>(result);
                CurrentSetting.BackupFolderLocation = structure.Data;
            }
        }

        /// <summary>
        /// async void handler: the test-mode flag is read first, then after a 100 ms delay the
        /// update check starts, and an exception after the await is not returned to the event
        /// raiser.
        /// </summary>
        private async void OnFUSModuleLoadedEvent()
        {
            CurrentSetting.IsPredownloadTestMode = _fusService.IsPreDownloadTestMode();

            await Task.Delay(100);

            _fusService.FUSStartCheckUpdate();
        }
        #endregion

        public string GetBackupFolderPathChanged()
        {
            string backupFilepath = "";
            // Example: location "D:\BK" and model "ModelA" give "D:\BK\backup\ModelA"; an empty
            // location falls back to Documents\Contoso\SmartSwitch\backup\ModelA.
            if (CurrentSetting.BackupFolderLocation.Length > 0)
            {
                backupFilepath = string.Format("{0}\\backup\\{1}", CurrentSetting.BackupFolderLocation, _deviceManager.DeviceInfo.ModelName);
            }
            else
            {
                string documentsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                backupFilepath = string.Format("{0}\\Contoso\\SmartSwitch\\backup\\{1}", documentsPath, _deviceManager.DeviceInfo.ModelName);
            }

            return backupFilepath;
        }

        public void UpdateFUSPredownloadList()
        {
            // The two queries run as separate, unawaited tasks, so the two fields may be assigned
            // in either order and after this method returns.
            Task.Run(() => CurrentSetting.PreDownloadTargetDevices = _fusService.UpdatePreDownloadDataToListView());
            Task.Run(() => CurrentSetting.LastestSoftwarePreDownload = _fusService.IsPredownloadState());
        }

        public PreferenceSetting CurrentSetting  { get; set; }

        private readonly IEtcService _etcService;
        private readonly IDeviceManager _deviceManager;
        private readonly IFUSService _fusService;
    }
}
