/*
 * Pairs a MessagePeriodType value with a MessagePeriodsItem record.
 */
namespace SmartSwitchApp.Core.Models;

public struct MessagePeriod
{
    public MessagePeriodType Period;
    public MessagePeriodsItem PeriodItem;
}
