/*
 * Looks up a localized format string by the bound resource id and fills its placeholders with the
 * parameter, split on '|'.
 */
using System;
using System.Globalization;

using Microsoft.UI.Xaml.Data;

using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;

namespace SmartSwitchApp.Converters;
public class SettingsItemToTextConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        var result = string.Empty;
        if (value is string id)
        {
            try
            {
                var formatParam = new string[] { };
                if (parameter is string split_)
                {
                    formatParam = split_.Split('|');
                    for (int i = 0; i < formatParam.Length; i++)
                    {
                        // Each piece is also tried as a resource key, and a non-empty lookup
                        // replaces it. For example, "MB|5" becomes the MB resource text followed
                        // by a literal "5".
                        var str_format_key = formatParam[i].GetLocalized();
                        if (str_format_key != string.Empty)
                        {
                            formatParam[i] = str_format_key;
                        }
                    }
                }

                // A format error, such as a placeholder index past the supplied pieces, is logged
                // and leaves the result empty.
                result = string.Format(CultureInfo.CurrentCulture, id.GetLocalized(), formatParam);
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
            }
        }

        // An empty outcome falls back to the raw bound value, so an unlocalized id still displays.
        return result != string.Empty ? result : value;
    }
    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotImplementedException();
    }
}
