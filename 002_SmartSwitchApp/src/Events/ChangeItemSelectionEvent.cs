/*
 * Event payload pairing a numeric category with its selected state.
 */
namespace SmartSwitchApp.Events;

public class ChangeItemSelectionEvent
{
    public int Category { get; set; }
    public bool IsSelected { get; set; }
}
