using Microsoft.UI.Xaml.Data;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;

namespace SmartSwitchApp.Converters
{
    /// <summary>
    /// Maps the core's SyncDirection to the direction list's index and back: two-way is the first
    /// entry (0); device-to-PC (1) and PC-to-device (2) keep their numbers.
    /// </summary>
    public class SyncDirectionToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is int direction && direction == (int)SyncDirection.SYNCDIR_TWOWAY ? 0 : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is int index && index == 0 ? (int)SyncDirection.SYNCDIR_TWOWAY : value;
        }
    }
}
