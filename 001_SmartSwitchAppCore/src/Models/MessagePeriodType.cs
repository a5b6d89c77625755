/*
 * Period choices numbered by position, All 0 through Last30Days 5.
 */
namespace SmartSwitchApp.Core.Models;

public enum MessagePeriodType
{
    All,
    Last2Years,
    Last1Years,
    Last6Months,
    Last3Months,
    Last30Days
}
