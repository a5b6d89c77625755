namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// A single backup or CSV file chosen for restore (native mirror SManualRestoreInfo).
    /// </summary>
    public class ManualRestoreItem
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public string SavedTime { get; set; }
        public BnRTypes.ItemType ItemType { get; set; }
    }
}
