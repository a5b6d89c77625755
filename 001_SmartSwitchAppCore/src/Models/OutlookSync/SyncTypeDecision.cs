/*
 * Sync kind choice: normal 0, forced full 1, or cancel 2.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public enum SyncTypeDecision
    {
        SYNCTYPE_NORMAL = 0x00,
        SYNCTYPE_FORCEFULL,
        SYNCTYPE_SYNCCANCEL,
    }
}
