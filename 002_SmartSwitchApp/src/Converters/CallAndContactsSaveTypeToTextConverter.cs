/*
 * Produces the localized description for a CallAndContactsSaveType. The save type selects a
 * resource key from ConstValues.CallAndContactsSaveTypeDictionary, and the localized text is
 * formatted with the spbm extension as its only argument.
 */
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.ViewModels;
using Microsoft.UI.Xaml.Data;
using System;
using System.Globalization;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml;
using Windows.UI.ViewManagement.Core;

namespace SmartSwitchApp.Converters
{
    public class CallAndContactsSaveTypeToTextConverter : IValueConverter
    {
        // Squeeze in spbm extension here, instead of continuously passing it around.
        const string Extension = "spbm";
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var translationKey = string.Empty;
            if (value is CallAndContactsSaveType saveType)
            {
                ConstValues.CallAndContactsSaveTypeDictionary.GetTextFromDictionary(saveType, out translationKey);

                // Extension fills {0}; for example, a localized text "Save as .{0} file" reads
                // "Save as .spbm file". Values that are not a save type return an empty string.
                translationKey = string.Format(CultureInfo.CurrentCulture, translationKey.GetLocalized(), Extension);
            }

            return translationKey;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
