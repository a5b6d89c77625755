/*
 * Holds the display state of a dialog that lists the last sync time of contacts, calendar and
 * tasks, and whether each of the three can be chosen and is chosen. SetLastestSyncStatus first
 * resets all three to a localized "no history" text, unselected and disabled. Then, for each time
 * string that isn't empty, it parses the string, shows either the parsed value or a fixed "Invalid
 * DateTime" text, and enables that category. Each bound property raises change notification
 * through SetProperty.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;

namespace SmartSwitchApp.ViewModels.Sync.Dialog;

public class SyncInitLogDialogViewModel : ScopedViewModel
{
    private string _strContactSyncTime;
    private string _strCalendarSyncTime;
    private string _strTaskSyncTime;
    private bool _contactSelected;
    private bool _calendarSelected;
    private bool _taskSelected;

    /// <summary>
    /// These start true so the checkboxes are usable before SetLastestSyncStatus runs; that method
    /// sets all three to false and re-enables only the categories that have a recorded time.
    /// </summary>
    private bool _contactEnabled = true;
    private bool _calendarEnabled = true;
    private bool _taskEnabled = true;

    /// <summary>
    /// Built once per instance from three localized resources: MSG_SyncReset2 formatted with the
    /// localized Outlook menu name, then a space, then MSG_SyncReset1. It is a plain field, so it
    /// never raises change notification.
    /// </summary>
    public readonly string StrDescription = string.Concat(string.Format("MSG_SyncReset2".GetLocalized(), "MNU_Outlook".GetLocalized()), " ", "MSG_SyncReset1".GetLocalized());

    public string StrContactSyncTime
    {
        get => _strContactSyncTime;
        set => SetProperty(ref _strContactSyncTime, value);
    }

    public string StrCalendarSyncTime
    {
        get => _strCalendarSyncTime;
        set => SetProperty(ref _strCalendarSyncTime, value);
    }

    public string StrTaskSyncTime
    {
        get => _strTaskSyncTime;
        set => SetProperty(ref _strTaskSyncTime, value);
    }

    public bool ContactSelected
    {
        get => _contactSelected;
        set => SetProperty(ref _contactSelected, value);
    }

    public bool CalendarSelected
    {
        get => _calendarSelected;
        set => SetProperty(ref _calendarSelected, value);
    }

    public bool TaskSelected
    {
        get => _taskSelected;
        set => SetProperty(ref _taskSelected, value);
    }

    public bool ContactEnabled
    {
        get => _contactEnabled;
        set => SetProperty(ref _contactEnabled, value);
    }

    public bool CalendarEnabled
    {
        get => _calendarEnabled;
        set => SetProperty(ref _calendarEnabled, value);
    }

    public bool TaskEnabled
    {
        get => _taskEnabled;
        set => SetProperty(ref _taskEnabled, value);
    }

    public SyncInitLogDialogViewModel()
    {
    }

    public void SetLastestSyncStatus(LastestSyncStatus status)
    {
        // Every call starts from this blank state, so a category left over from an earlier call
        // ends up showing no history, unselected and disabled unless the new status supplies a
        // time for it.
        StrContactSyncTime = "MNU_Synchistorynon".GetLocalized();
        StrCalendarSyncTime = "MNU_Synchistorynon".GetLocalized();
        StrTaskSyncTime = "MNU_Synchistorynon".GetLocalized();
        ContactSelected = false;
        CalendarSelected = false;
        TaskSelected = false;
        ContactEnabled = false;
        CalendarEnabled = false;
        TaskEnabled = false;
        // Only a non-empty string enables the category. The string is assumed non-null, since
        // Length is read directly.
        if (status.lastContactSyncTime.Length > 0)
        {
            DateTime result;
            // Parsing and the later ToString both use the current culture, so the text shown can
            // differ in format from the stored string.
            if (DateTime.TryParse(status.lastContactSyncTime, out result))
            {
                StrContactSyncTime = result.ToString();
            }
            else
            {
                StrContactSyncTime = "Invalid DateTime";
            }
            // The category is enabled even when parsing failed, so a stored but unreadable time
            // can still be selected.
            ContactEnabled = true;
        }
        if (status.lastCalendarSyncTime.Length > 0)
        {
            DateTime result;
            if (DateTime.TryParse(status.lastCalendarSyncTime, out result))
            {
                StrCalendarSyncTime = result.ToString();
            }
            else
            {
                StrCalendarSyncTime = "Invalid DateTime";
            }
            CalendarEnabled = true;
        }
        if (status.lastTaskSyncTime.Length > 0)
        {
            DateTime result;
            if (DateTime.TryParse(status.lastTaskSyncTime, out result))
            {
                StrTaskSyncTime = result.ToString();
            }
            else
            {
                StrTaskSyncTime = "Invalid DateTime";
            }
            TaskEnabled = true;
        }
    }
}
