namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// List row for one watch backup or wearable plug-in (native mirror SWearable).
    /// </summary>
    public class Wearable : ListBaseItem
    {
        public string WatchBackupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ulong Size { get; set; }
        public BnRTypes.ItemType ItemType { get; set; }
    }
}
