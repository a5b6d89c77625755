/*
 * Declares the connected-device contract: callback properties for each stage of connecting,
 * readiness, disconnection, locks and device jobs, plus methods to start, stop and reconnect and
 * to query name, status, memory and product code. Each callback is a plain settable delegate, so
 * assigning one replaces the handler already there. To keep several handlers, a caller must
 * combine delegates itself.
 */
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;

namespace SmartSwitchApp.Core.IServices
{
    public interface IDeviceManager : IDependencyInjection
    {
        // event
        Action OnDeviceConnectingEvent { get; set; }
        Action<DeviceEvent> OnDeviceConnectingErrorEvent { get; set; }
        Action OnDeviceProfileLoadingEvent { get; set; }
        Action<DeviceInfo> OnDeviceReadyEvent { get; set; }
        Action OnDeviceAllReadyEvent { get; set; }
        Action OnDeviceDisconnectedEvent { get; set; }
        Action OnDeviceSSMManualDownloadEvent { get; set; }
        Action OnDeviceSSMManualUpdateEvent { get; set; }
        Action<DeviceEvent> OnDeviceConnectionExceptionEvent { get; set; }
        Action OnDeviceUltraPowerSavingEnabledEvent { get; set; }
        Action OnDeviceonLockedEvent { get; set; }
        Action OnDeviceMTPLockedEvent { get; set; }
        Action<DeviceJobArgs> OnDeviceJobEvent { get; set; }
        DeviceInfo DeviceInfo { get; }

        //method
        void InitDeviceManager();
        void StopDeviceManager();
        void ReconnectDevice();
        bool IsExternalMemoryExist();
        DeviceEvent GetDeviceStatus();
        string GetDeviceName();
        DeviceMemoryInfo GetDeviceMemoryInfo();
        string GetProductCode();
    }
}
