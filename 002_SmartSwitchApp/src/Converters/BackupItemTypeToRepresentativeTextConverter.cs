/*
 * Chooses the label shown for an ItemType when it represents a group. Types in the
 * ItemAppSettings, ItemPhoneSettings or ItemPersonalSettings sets collapse to one shared label per
 * set. Alarm with world clock, and the two watch types, also share a label each. Every other type
 * uses its own key from ConstValues.BackupItemTypeTranslationsDictionary. Branch order matters: a
 * type found in more than one set takes the first matching label.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using Microsoft.UI.Xaml.Data;
using System;
using System.Globalization;
using System.Linq;

namespace SmartSwitchApp.Converters
{
    public class BackupItemTypeToRepresentativeTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Values that are not ItemType return this empty string.
            var translationKey = string.Empty;
            if (value is ItemType itemType)
            {
                // Checking the three sets first means a member of any of them never reaches the
                // per-type dictionary lookup at the end.
                if (ItemAppSettings.Contains((ItemType)value))
                {
                    translationKey = string.Format(CultureInfo.CurrentCulture, "MNU_AppSettingsAndPermissions".GetLocalized());
                }
                else if (ItemPhoneSettings.Contains((ItemType)value))
                {
                    translationKey = string.Format(CultureInfo.CurrentCulture, "MNU_PhoneSettingsAndPermissions".GetLocalized());
                }
                else if (ItemPersonalSettings.Contains((ItemType)value))
                {
                    translationKey = string.Format(CultureInfo.CurrentCulture, "MNU_RuneStone".GetLocalized());
                }
                else if ((ItemType)value == ItemType.Alarm || (ItemType)value == ItemType.Worldclock)
                {
                    translationKey = string.Format(CultureInfo.CurrentCulture, "MNU_Alarm_Clock".GetLocalized());
                }
                else if ((ItemType)value == ItemType.GalaxyWatchCurrent || (ItemType)value == ItemType.GalaxyWatchBackup)
                {
                    translationKey = string.Format(CultureInfo.CurrentCulture, "MNU_GalaxyWearable".GetLocalized());
                }
                else
                {
                    ConstValues.BackupItemTypeTranslationsDictionary.GetTextFromDictionary(itemType, out translationKey);
                    translationKey = string.Format(CultureInfo.CurrentCulture, translationKey.GetLocalized());
                }
            }

            return translationKey;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
