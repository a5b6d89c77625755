/*
 * Groups the per-item service info for contacts, calendar and tasks into one value.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncServiceUIStatus
    {
        public SyncServiceItemInfo contactItemInfo;
        public SyncServiceItemInfo calendarItemInfo;
        public SyncServiceItemInfo taskItemInfo;
    }
}
