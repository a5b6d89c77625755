using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    /// <summary>
    /// Managed form of one item kind's sync settings (native mirror SyncItemWrapper); the folder
    /// lists start empty.
    /// </summary>
    public class SyncServiceItemInfo
    {
        public bool _bEnabled;
        public bool _bAllChecked;
        public OutlookFolderInfo _targetFolder;
        public int _syncDirection;
        public ObservableCollection<OutlookFolderInfo> _arrOutlookFolders = new();
        public ObservableCollection<OutlookFolderInfo> _arrSelectedFolders = new();
    }
}
