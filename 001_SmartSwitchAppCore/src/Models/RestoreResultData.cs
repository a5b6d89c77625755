namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// The per-item results of a finished restore.
    /// </summary>
    public class RestoreResultData
    {
        public List<BackupItemResult> ListRestoreItem { get; set; } = new();
    }
}
