/*
 * Pairs a popup kind with a single int argument.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct PopupRequestInfo
    {
        public OutlookSyncPopupType popupType;
        public int intParam;
    }
}
