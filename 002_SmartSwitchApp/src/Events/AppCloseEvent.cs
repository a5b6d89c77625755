/*
 * Event payload holding three flags: syncing, restoring and backing up.
 */
namespace SmartSwitchApp.Events;
public class AppCloseEvent
{
    public bool IsSyncing { get; set; }
    public bool IsRestoring { get; set; }
    public bool IsBackuping { get; set; }
}
