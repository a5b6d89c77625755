namespace SmartSwitchApp.Core.Models.OutlookSync
{
    /// <summary>
    /// An item changed on both sides during a sync: its field names and the two sides' values
    /// (native mirror SyncConflictDataWrapper).
    /// </summary>
    public class SyncConflictData
    {
        public string deviceName;
        public OulookDataStoreType type;
        public bool bPCtoDeviceOnewaySync;
        public List<string> arrFields;
        public List<string> arrSourceData;
        public List<string> arrTargetData;
    }
}
