/*
 * Direction bits: TWOWAY 0x03 is 0x01 | 0x02, both one-way directions combined.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public enum SyncDirection
    {
        SYNCDIR_DEVICE_TO_PC = 0x01,
        SYNCDIR_PC_TO_DEVICE = 0x02,
        SYNCDIR_TWOWAY = 0x03,
    }
}
