using SmartSwitchApp.Core.Models.OutlookSync;

namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// List row for one Outlook folder that can be chosen for sync.
    /// </summary>
    public class SyncFolderItem : ListBaseItem
    {
        public OutlookFolderInfo Folder { get; set; }
    }
}
