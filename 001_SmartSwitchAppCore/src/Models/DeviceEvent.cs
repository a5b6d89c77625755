/*
 * Device connection states and errors, numbered implicitly in declaration order: None is 0,
 * Connected is 3, Error is 19 and SSM_AOAConnectionTimeout is 36. Reordering or inserting members
 * changes those values.
 */
namespace SmartSwitchApp.Core.Models;

public enum DeviceEvent
{
    None,
    Connecting,
    ProfileLoading,
    Connected,
    Ready,
    AllReady,
    Disconnected,
    Locked,
    MTPLocked,
    ALLLocked,
    Unlocked,
    Error_VWZ_Charging,
    ImageDownLoadComplete,
    MarketingNameDownloadComplete,
    SSM_ManualDownload,
    SSM_ManualUpdate,
    SSM_Connecting_busy,
    SSM_WaitingConnection,
    ErrorKNOXMode,
    Error,
    ErrorPtp,
    ErrorNotOwner,
    ErrorNotSupport,
    ErrorNoResponse,
    ErrorStorageFull,
    ErrorDriverNotFound,
    ErrorEmergencyMode,
    ErrorMultiDevice,
    ErrorUltraSavingMode,
    ErrorKTNotOwner,
    SSM_Run_Fail,
    SSM_KIDSMODE,
    SSM_DEX,
    SSM_CSC_MISMATCHED,
    SSM_CANT_GET_MEMORY_INFO,
    SSM_NeedPermission,
    SSM_AOAConnectionTimeout
}
