using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;

namespace SmartSwitchApp.Views.Sync
{
    /// <summary>
    /// Gives the calendar preferences page its view model type through BindedPage.
    /// </summary>
    public abstract class AbstractSyncPreferencesCalendarPage : BindedPage<SyncPreferencesCalendarViewModel>
    {
        protected AbstractSyncPreferencesCalendarPage() { }
    }
}
