/*
 * Turns a byte count into text for bindings and for the backup totals; the binding path reads any
 * numeric value as a double and hands it to the static Convert.
 */
using System;
using System.Globalization;

using Microsoft.UI.Xaml.Data;

namespace SmartSwitchApp.Converters;

/// <summary>
/// Shows a byte count in the largest unit that keeps it at or above 1, e.g. 1536 as "1.5 KB".
/// </summary>
public class SizeInBytesToHumanReadableConverter : IValueConverter
{
    private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

    public static string Convert(double sizeInBytes)
    {
        int unit = 0;
        // The unit cap keeps the index inside Units: 1536 divides once to 1.5 KB, while 5 PB stops
        // at 5120 TB.
        while (sizeInBytes >= 1024 && unit < Units.Length - 1)
        {
            sizeInBytes /= 1024;
            unit++;
        }
        return string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", sizeInBytes, Units[unit]);
    }

    public object Convert(object value, Type targetType, object parameter, string language)
    {
        return value == null ? string.Empty : Convert(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
