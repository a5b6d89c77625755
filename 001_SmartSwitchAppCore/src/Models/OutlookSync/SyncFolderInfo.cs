/*
 * Managed counterpart of OutlookFolderInfo with the same fields and no marshaling attributes.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncFolderInfo
    {
        public string strFolderName;
        public int numOfPIMsItem;
        public string strFolderPath;
    }
}
