/*
 * Event payload flagging whether a restore is available and whether it is a CSV restore; both
 * start false.
 */
namespace SmartSwitchApp.Events;

public class RestoreAvailableEvent
{
    public bool IsAvailable { get; set; } = false;
    public bool IsRestoreCSV { get; set; } = false;
}
