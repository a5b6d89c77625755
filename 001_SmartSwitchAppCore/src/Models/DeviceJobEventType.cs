/*
 * Job start is 0 and job end is 1, carried as a 4-byte integer in DeviceJobArgs.EventType.
 */
namespace SmartSwitchApp.Core.Models;

public enum DeviceJobEventType
{
    Event_JobStart,
    Event_JobEnd
}
