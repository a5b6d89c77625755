/*
 * Request kinds: DEVICEREQUEST_NONE is 0 and DEVICEREQUEST_DEVICEINFO is 1.
 */
namespace SmartSwitchApp.Core.Models;

public enum DeviceRequestType
{
    DEVICEREQUEST_NONE,
    DEVICEREQUEST_DEVICEINFO
}
