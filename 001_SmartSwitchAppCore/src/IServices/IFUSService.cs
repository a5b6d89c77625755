/*
 * Declares the firmware update service contract: callbacks for bottom bar status, device update
 * info, UI requests, module load, dimming and popups. Its methods start updates, recovery and
 * initialization, manage pre-download targets and query availability.
 */
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.IServices
{
    public interface IFUSService : IDependencyInjection
    {
        public Action<BOTTOM_UI_STATUS, string> OnFUSDeviceUpdateInfoEvent { get; set; }
        /// <summary>
        /// This is the only callback annotated nullable, so readers should expect it may be null.
        /// </summary>
        public Action<FUS_UPDATE_INFO, FUS_Staus>? OnDeviceInfoStatusEvent { get; set; }
        public Action<FUSTypesForUI> OnFUSRequestForUIEvent { get; set; }
        public Action OnFUSModuleLoadedEvent { get; set; }
        public Action<bool> OnFUSRequestMainDimmedEvent { get; set; }
        public Action<FUSTypesForUI, int, string> OnPopupRequestEvent { get; set; }

        void InitFUSService();
        void StopFUSService();
        bool IsPreDownloadTestMode();
        void ResetFUSService(DeviceInfo info);
        void OnDeviceJobArgs(DeviceJobArgs args);
        void StartFUSUpdate();
        void StartEmergencyRecoveryNInitialization();
        void SaveSetting(bool bPreDownload, ObservableCollection<TargetDevice> preDownloadedList);
        ObservableCollection<TargetDevice> UpdatePreDownloadDataToListView();
        void FUSStartCheckUpdate();
        void ShowPrivacyPolicy();
        bool IsFUSServiceAvailable();
        void FUSDeviceDisconnected();
        /// <summary>
        /// Returns the status and also fills the caller's FUS_UPDATE_INFO through ref, so one call
        /// yields both.
        /// </summary>
        FUS_Staus GetDeviceUpdateAvailable(ref FUS_UPDATE_INFO info);
        void StartInitialiationAfterBackup();
        bool IsPredownloadState();
    }
}
