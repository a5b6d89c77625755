/*
 * Sync item kinds as ints 0 to 2, with None at 3 after them.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public enum SyncItemType : int
    {
        Contact = 0,
        Calendar,
        Task,
        None
    }
}
