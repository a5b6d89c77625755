/*
 * Turns a contact account type string into a display name. Device accounts, the two SIM accounts
 * and names with a parenthesized suffix are rewritten first. The result is then offered to
 * GetLocalized as a key.
 */
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml.Data;
using System;
using System.Collections.Generic;

namespace SmartSwitchApp.Converters
{
    public class ContactTypeToDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var converted = value as string;

            if (converted.Contains(@"DEVICE"))
            {
                converted = $@"{"MNU_Device".GetLocalized()} ({"MNU_Local".GetLocalized()})";
            }
            else if (converted.Contains(@"vnd.sec.contact.sim2"))
            {
                converted = "MNU_SDCard".GetLocalized().Replace("SD", "SIM") + " 2";
            }
            else if (converted.Contains(@"vnd.sec.contact.sim"))
            {
                converted = "MNU_SDCard".GetLocalized().Replace("SD", "SIM");
            }
            else if (converted.IndexOf("(") != -1)
            {
                // Cuts from the first '(' to the end, so "Work (x)" becomes "Work " with its
                // trailing space kept.
                converted = converted.Remove(converted.IndexOf("("));
            }

            string result = converted.GetLocalized();

            // When localization yields an empty string, the rewritten text is returned as it
            // stands.
            if (result != "")
            {
                return result;
            }

            return converted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }

}
