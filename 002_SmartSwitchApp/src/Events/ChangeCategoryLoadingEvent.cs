/*
 * Event payload pairing a numeric category with its loading flag.
 */
namespace SmartSwitchApp.Events;

public class ChangeCategoryLoadingEvent
{
    public int Category { get; set; }
    public bool IsLoading { get; set; }
}
