/*
 * Maps each message period choice to its localized label, and maps a label back to a period by
 * comparing it with the same resource texts. Convert returns an empty string for any value that is
 * not a MessagePeriodType. ConvertBack treats any text it does not recognize as All.
 */
using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Converters;

public class MessagePeriodTypeToTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        string text = "";

        // This type check fails for null and for other types, which skip the switch.
        if (value is MessagePeriodType)
        {
            MessagePeriodType messagePeriodType = (MessagePeriodType)value;

            switch (messagePeriodType)
            {
                case MessagePeriodType.All:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodAll");
                    break;
                case MessagePeriodType.Last2Years:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast2Years1");
                    break;
                // Last1Years is labelled with the twelve-month resource, and ConvertBack checks
                // that same key, so this pair round-trips.
                case MessagePeriodType.Last1Years:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast12Months");
                    break;
                case MessagePeriodType.Last6Months:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast6Months");
                    break;
                case MessagePeriodType.Last3Months:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast3Months");
                    break;
                // An enum value outside these six cases leaves the text empty.
                case MessagePeriodType.Last30Days:
                    text = ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast30Days");
                    break;
            }
        }

        return text;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        // This key differs from the one Convert uses for Last2Years, so the round trip holds only
        // while both resources hold the same text.
        if (value.ToString() == ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast2Years"))
        {
            return MessagePeriodType.Last2Years;
        }
        else if (value.ToString() == ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast12Months"))
        {
            return MessagePeriodType.Last1Years;
        }
        else if (value.ToString() == ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast6Months"))
        {
            return MessagePeriodType.Last6Months;
        }
        else if (value.ToString() == ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast3Months"))
        {
            return MessagePeriodType.Last3Months;
        }
        else if (value.ToString() == ResourceExtensions.GetLocalized("MMU_SelectMsgPeriodLast30Days"))
        {
            return MessagePeriodType.Last30Days;
        }
        else
        {
            // Any unmatched text, the All label included, ends here, so All needs no comparison of
            // its own.
            return MessagePeriodType.All;
        }
    }
}
