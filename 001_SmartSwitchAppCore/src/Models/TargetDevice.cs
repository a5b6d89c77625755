namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// A device whose software the update module may pre-download, as listed in the preferences.
    /// </summary>
    public class TargetDevice : ListBaseItem
    {
        private bool _isChecked;

        public string RegKeyPath { get; set; }
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
    }
}
