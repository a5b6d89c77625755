/*
 * Bridges a device helper's status and job callbacks to the app by turning each reported
 * DeviceEvent into a call on one of the public Action properties. InitDeviceManager wraps its own
 * handlers in delegates and registers them with DeviceManagerHelper. StopDeviceManager shuts the
 * helper down and then releases those delegates. Every status update first refreshes the cached
 * DeviceInfo, then goes through ignored events, connection events and two error tables in turn.
 * Memory info is fetched through a callback that writes a shared field, which GetDeviceMemoryInfo
 * then returns.
 */
using System.Runtime.InteropServices;
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using static SmartSwitchApp.Core.Helpers.DeviceManagerHelper;

namespace SmartSwitchApp.Core.Services;

public class DeviceManager : IDeviceManager, IDependencyInjection
{
    /// <summary>
    /// Holds every delegate handed to the helper, so each stays reachable for the garbage collector
    /// for as long as the helper may call it.
    /// </summary>
    private readonly HashSet<Delegate> _callBacks;

    /// <summary>
    /// Typed dynamic but always assigned a delegate instance in InitDeviceManager.
    /// </summary>
    private dynamic _onDeviceStatusCallBack;
    private dynamic _onDeviceJobCallBack;

    public DeviceManager()
    {
        _callBacks = new HashSet<Delegate>();
    }

    #region Get/Set

    /// <summary>
    /// Set only by GetConnectedDeviceInfo, so it stays null until a non-default device payload
    /// arrives with a Connecting, Connected or Ready status.
    /// </summary>
    public DeviceInfo DeviceInfo { get; private set; }

    #endregion Get/Set

    /// <summary>
    /// Subscribers are optional: every call below goes through ?.Invoke, so a handler left unset is
    /// skipped without error.
    /// </summary>
    public Action OnDeviceConnectingEvent { get; set; }
    public Action<DeviceEvent> OnDeviceConnectingErrorEvent { get; set; }
    public Action OnDeviceProfileLoadingEvent { get; set; }
    public Action<DeviceInfo> OnDeviceReadyEvent { get; set; }
    public Action OnDeviceAllReadyEvent { get; set; }
    public Action OnDeviceDisconnectedEvent { get; set; }
    public Action OnDeviceSSMManualDownloadEvent { get; set; }
    public Action OnDeviceSSMManualUpdateEvent { get; set; }
    public Action<DeviceEvent> OnDeviceConnectionExceptionEvent { get; set; }
    public Action OnDeviceUltraPowerSavingEnabledEvent { get; set; }
    public Action OnDeviceonLockedEvent { get; set;}
    public Action OnDeviceMTPLockedEvent { get; set; }
    public Action<DeviceJobArgs> OnDeviceJobEvent { get; set; }

    /// <summary>
    /// Each delegate is put into _callBacks before it is passed to the helper, so a reference
    /// already exists when the helper starts calling it.
    /// </summary>
    public void InitDeviceManager()
    {
        _onDeviceStatusCallBack = new OnDeviceStatus(OnDeviceStatus);
        _callBacks.Add(_onDeviceStatusCallBack);
        DeviceManagerHelper.InitDeviceManager(_onDeviceStatusCallBack);

        _onDeviceJobCallBack = new OnDeviceJobEventCallback(OnDeviceJobCallback);
        _callBacks.Add(_onDeviceJobCallBack);
        DeviceManagerHelper.RegisterDeviceJobHandler(_onDeviceJobCallBack);
    }

    /// <summary>
    /// The helper is stopped before the delegates are released, so none is let go while the helper
    /// can still call back; a later InitDeviceManager creates fresh ones.
    /// </summary>
    public void StopDeviceManager()
    {
        DeviceManagerHelper.StopDeviceManager();
        _callBacks.Clear();
    }

    /// <summary>
    /// Dispatch order matters: DeviceInfo is refreshed first, so a Ready handler receives the new
    /// info. Example: Connected refreshes DeviceInfo and then stops at NoHandledCase; an event
    /// matched by no table is dropped without any callback.
    /// </summary>
    public void OnDeviceStatus(DeviceEvent status, DeviceInfoWrapper deviceInfo, int dummy)
    {
        #region Handle Out-Put

        GetConnectedDeviceInfo(status, deviceInfo);
        if (NoHandledCase(status))
        {
            return;
        }
        if (DeviceConnectionCases(status))
        {
            return;
        }
        DeviceConnectingErrorCase(status);

        #endregion Handle Out-Put
    }

    private void GetConnectedDeviceInfo(DeviceEvent status, DeviceInfoWrapper deviceInfo)
    {
        #region Connention

        // Connected never reaches a handler, but it still refreshes the cached info here.
        if (status == DeviceEvent.Connecting ||
            status == DeviceEvent.Connected ||
            status == DeviceEvent.Ready)
        {
            // A default-valued wrapper means no payload came with the status, so the previous
            // DeviceInfo is kept rather than overwritten.
            DeviceInfoWrapper temp = default;
            if (!deviceInfo.Equals(temp))
            {
                DeviceInfo = new DeviceInfo(deviceInfo);
            }
        }

        #endregion Connention
    }

    /// <summary>
    /// These statuses produce no callback at all; OnDeviceStatus returns before any other table is
    /// checked.
    /// </summary>
    private bool NoHandledCase(DeviceEvent status)
    {
        return status switch
        {
            DeviceEvent.None
            or DeviceEvent.Connected
            or DeviceEvent.Unlocked
            or DeviceEvent.ImageDownLoadComplete
            or DeviceEvent.MarketingNameDownloadComplete =>        
                true,
            _ => false
        };
    }
    /// <summary>
    /// Returns true whenever a case matches, even if no handler is subscribed, so the error tables
    /// are not consulted for these statuses.
    /// </summary>
    private bool DeviceConnectionCases(DeviceEvent status)
    {
        bool handled = true;
        switch (status)
        {
            case DeviceEvent.Connecting:
                OnDeviceConnectingEvent?.Invoke();
                break;

            case DeviceEvent.ProfileLoading:
                OnDeviceProfileLoadingEvent?.Invoke();
                break;

            case DeviceEvent.Ready:
                OnDeviceReadyEvent?.Invoke(DeviceInfo);
                break;

            case DeviceEvent.AllReady:
                OnDeviceAllReadyEvent?.Invoke();
                break;

            case DeviceEvent.Disconnected:
            // A connection timeout is reported to subscribers the same way as a plain disconnect.
            case DeviceEvent.SSM_AOAConnectionTimeout:
                OnDeviceDisconnectedEvent?.Invoke();
                break;

            case DeviceEvent.SSM_ManualDownload:
                OnDeviceSSMManualDownloadEvent?.Invoke();
                break;

            case DeviceEvent.SSM_ManualUpdate:
                OnDeviceSSMManualUpdateEvent?.Invoke();
                break;

            // The three exception cases forward their own status through the one shared
            // OnDeviceConnectionExceptionEvent.
            case DeviceEvent.SSM_Run_Fail:
                OnDeviceConnectionExceptionEvent?.Invoke(DeviceEvent.SSM_Run_Fail);
                break;

            case DeviceEvent.ErrorDriverNotFound:
                OnDeviceConnectionExceptionEvent?.Invoke(DeviceEvent.ErrorDriverNotFound);
                break;

            case DeviceEvent.SSM_NeedPermission:
                OnDeviceConnectionExceptionEvent?.Invoke(DeviceEvent.SSM_NeedPermission);
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }

    /// <summary>
    /// The error statuses are split across two tables, and the first table that matches ends the
    /// search; the return value is discarded by OnDeviceStatus.
    /// </summary>
    private bool DeviceConnectingErrorCase(DeviceEvent status)
    {
        if (DeviceConnectingErrorSubCase01(status))
        {
            return true;
        }

        if (DeviceConnectingErrorSubCase02(status))
        {
            return true;
        }
        return false;
    }

    private bool DeviceConnectingErrorSubCase01(DeviceEvent status)
    {
        bool handled = true;
        switch (status)
        {
            case DeviceEvent.Locked:
            // ALLLocked is reported to subscribers as Locked, so handlers see only the one value.
            case DeviceEvent.ALLLocked:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.Locked);
                break;

            case DeviceEvent.MTPLocked:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.MTPLocked);
                break;                

            case DeviceEvent.ErrorPtp:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorPtp);
                break;

            case DeviceEvent.ErrorEmergencyMode:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorEmergencyMode);
                break;

            case DeviceEvent.ErrorKNOXMode:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorKNOXMode);
                break;

            case DeviceEvent.ErrorMultiDevice:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorMultiDevice);
                break;

            case DeviceEvent.ErrorStorageFull:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorStorageFull);
                break;

            case DeviceEvent.ErrorNotOwner:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorNotOwner);
                break;

            case DeviceEvent.SSM_WaitingConnection:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.SSM_WaitingConnection);
                break;

            case DeviceEvent.Error:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.Error);
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }

    /// <summary>
    /// The second half of the error mapping; each status is forwarded unchanged to
    /// OnDeviceConnectingErrorEvent.
    /// </summary>
    private bool DeviceConnectingErrorSubCase02(DeviceEvent status)
    {
        bool handled = true;
        switch (status)
        {
            case DeviceEvent.ErrorUltraSavingMode:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorUltraSavingMode);
                break;
            case DeviceEvent.SSM_KIDSMODE:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.SSM_KIDSMODE);
                break;
            case DeviceEvent.Error_VWZ_Charging:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.Error_VWZ_Charging);
                break;
            case DeviceEvent.SSM_CANT_GET_MEMORY_INFO:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.SSM_CANT_GET_MEMORY_INFO);
                break;
            case DeviceEvent.SSM_Connecting_busy:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.SSM_Connecting_busy);
                break;
            case DeviceEvent.ErrorKTNotOwner:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorKTNotOwner);
                break;
            case DeviceEvent.ErrorNotSupport:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorNotSupport);
                break;
            case DeviceEvent.SSM_DEX:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.SSM_DEX);
                break;
            case DeviceEvent.ErrorNoResponse:
                OnDeviceConnectingErrorEvent?.Invoke(DeviceEvent.ErrorNoResponse);
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }

    public void ReconnectDevice()
    {
        DeviceManagerHelper.ReconnectDevice();
    }

    public bool IsExternalMemoryExist()
    {
        return DeviceManagerHelper.IsExternalMemoryExist();
    }

    public DeviceEvent GetDeviceStatus()
    {
        return DeviceManagerHelper.GetDeviceStatus();
    }

    public void OnDeviceJobCallback(DeviceJobArgs args)
    {
        OnDeviceJobEvent?.Invoke(args);
    }

    /// <summary>
    /// Requires DeviceInfo to be set. The marketing name wins only when it is non-empty and the
    /// display name is just the model name; otherwise a non-empty display name is used, and the
    /// model name is the fallback. Example: model "A1", display "A1", marketing "Phone" gives
    /// "Phone"; display "My phone" gives "My phone".
    /// </summary>
    public string GetDeviceName()
    {
        if (DeviceInfo.MarketingName.Length > 0 && DeviceInfo.ModelName == DeviceInfo.UserFriendlyDisplayName)
        {
            return DeviceInfo.MarketingName;
        }
        if (DeviceInfo.UserFriendlyDisplayName.Length > 0)
        {
            return DeviceInfo.UserFriendlyDisplayName;
        }

        return DeviceInfo.ModelName;
    }

    public string? GetProductCode()
    {
        // Returns null instead of throwing when no device info has been cached yet.
        return DeviceInfo?.ProductCode;
    }

    /// <summary>
    /// Written by OnDeviceMemoryRequestCallback and read by GetDeviceMemoryInfo.
    /// </summary>
    public DeviceMemoryInfo _deviceMemoryInfo;

    /// <summary>
    /// Returns whatever the field holds once the helper call returns; it reflects this request only
    /// if the helper invokes the callback before returning, and otherwise it holds the previous
    /// value.
    /// </summary>
    public DeviceMemoryInfo GetDeviceMemoryInfo()
    {
        DeviceManagerHelper.GetDeviceMemoryInfo(new OnDeviceMemoryRequestCallback(OnDeviceMemoryRequestCallback));
        return _deviceMemoryInfo;
    }

    private void OnDeviceMemoryRequestCallback(IntPtr arg)
    {
        // Copies the unmanaged structure at arg into a managed DeviceMemoryInfo value.
        _deviceMemoryInfo = Marshal.PtrToStructure<DeviceMemoryInfo>(arg);
    }
}
