namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// List row for one message period; Total is the period's message count.
    /// </summary>
    public class Message : ListBaseItem
    {
        public Message(MessagePeriod period)
        {
            PeriodType = period.Period;
            PeriodItem = period.PeriodItem;
        }

        public MessagePeriodType PeriodType { get; }
        public MessagePeriodsItem PeriodItem { get; }
        public int Total => PeriodItem.Count;
    }
}
