/*
 * Outlook store kinds as ints: each even value is a group and the next odd value is its items, for
 * example 2 and 3 for calendar; -1 means unknown.
 */
namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public enum OulookDataStoreType : int
    {
        DS_UNKNOWN = -1,
        DS_OLCONTACTGRP = 0,
        DS_OLCONTACT,
        DS_OLCALENDARGRP,
        DS_OLCALENDAR,
        DS_OLTASKGRP,
        DS_OLTASK,
    }
}
