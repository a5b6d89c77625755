/*
 * Job outcomes numbered in declaration order, Success 0 through SyncingState 18;
 * DeviceJobArgs.ErrorCode carries them as 4-byte integers.
 */
namespace SmartSwitchApp.Core.Models;

public enum DeviceJobError
{
    Success,
    Canceled,
    Fail,
    Busy,
    NotSupported,
    Unexpected,
    DeviceDisconnected,
    NotEnoughDisk,
    NotFoundPath,
    Protected,
    NoData,
    AppVerifyOn,
    MemoryFull,
    IncomingCall,
    Timeout,
    ObexFail,
    RestoreNoApp,
    AsyncWorking,
    SyncingState
}
