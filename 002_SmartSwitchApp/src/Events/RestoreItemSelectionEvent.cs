/*
 * Event payload describing one category's selection for restore, with its size, item count and a
 * period type.
 */
namespace SmartSwitchApp.Events;

public class RestoreItemSelectionEvent
{
    public int Category { get; set; }
    public bool IsSelected { get; set; }
    public ulong SizeOfCategory { get; set; }
    public int CountOfCategory { get; set; }
    public int MessPeriodType { get; set; }
}
