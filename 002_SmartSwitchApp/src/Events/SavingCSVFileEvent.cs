/*
 * Event payload carrying one flag that says whether a CSV file is being saved.
 */
namespace SmartSwitchApp.Events;

public class SavingCSVFileEvent
{
    public bool IsSaving { get; set; }
}
