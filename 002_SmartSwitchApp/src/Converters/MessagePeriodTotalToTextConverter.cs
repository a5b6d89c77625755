/*
 * Formats a message count into localized text, and recovers the number from that text by joining
 * every digit run in it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Converters;

public class MessagePeriodTotalToTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        return string.Format(CultureInfo.CurrentCulture, ResourceExtensions.GetLocalized("MSG_MsgItemCount"), value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        Regex rg = new Regex(@"\d+");
        // Every digit run is joined, so "3 of 120" gives "3120". The result is a string, not a
        // number.
        string[]? numbers = rg.Matches(value.ToString()).Cast<Match>().Select(m => m.Value).ToArray();

        return String.Join("", numbers);
    }
}
