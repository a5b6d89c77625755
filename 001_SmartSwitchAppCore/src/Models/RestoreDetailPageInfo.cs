namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// What the restore result detail page shows: a category, and whether its restored (true) or
    /// failed (false) items.
    /// </summary>
    public class RestoreDetailPageInfo
    {
        public BnRTypes.BnRCategory Category { get; set; }
        public bool State { get; set; }
    }
}
