/*
 * Event payload carrying the name of a page background style.
 */
namespace SmartSwitchApp.Events;
public class ChangePageBackgroundEvent
{
    public string PageBackgroundStyleName { get; set; }
}
