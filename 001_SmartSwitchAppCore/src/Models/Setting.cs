namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// List row for one settings item of a backup (native mirror SSettings).
    /// </summary>
    public class Setting : ListBaseItem
    {
        private bool _isSupported;

        public string Name { get; set; }
        public string Description { get; set; }
        public ulong Size { get; set; }
        public BnRTypes.ItemType ItemType { get; set; }
        public bool IsSupported { get => _isSupported; set => SetProperty(ref _isSupported, value); }
    }
}
