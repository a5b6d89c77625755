/*
 * Native layout of three SyncItemWrapper blocks, in the order contact, calendar, task.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncUIStatusWrapper
    {
        public SyncItemWrapper contactStatus;
        public SyncItemWrapper calendarStatus;
        public SyncItemWrapper taskStatus;
    }
}
