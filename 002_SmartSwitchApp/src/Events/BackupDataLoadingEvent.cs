/*
 * Event payload holding one flag that says whether loading is under way.
 */
namespace SmartSwitchApp.Events;

public class BackupDataLoadingEvent
{
    public bool IsLoading { get; set; }
}
