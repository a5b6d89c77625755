/*
 * Job kinds numbered by position, FileTransfer 0 through CommonBnRJob 21; DeviceJobArgs carries
 * them as 4-byte integers, so inserting a member shifts later values.
 */
namespace SmartSwitchApp.Core.Models;

public enum DeviceJobType
{
    FileTransfer,
    FileListing,
    FileListing2,
    FileDelete,
    DeviceMemoryInfo,
    CreateFolder,
    PlayListTransfer,
    FileTrasferWaitForever,
    SsbJsonTransfer,
    UpdateProfile,
    UpdateAppList,
    CheckAppStatus,
    EnhanceTransfer,
    VerifySecureFolder,
    ShareDummy,
    ReqItemsInfoTransfer,
    Load,
    SyncLoadJob,
    SyncDataJob,
    BulkDataJob,
    CommandJob,
    CommonBnRJob
}
