/*
 * Closes BindedPage over SyncPreferencesContactsViewModel, giving derived contacts preference
 * pages a non-generic base type.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Sync;

namespace SmartSwitchApp.Views.Sync
{
    public abstract class AbstractSyncPreferencesContactsPage : BindedPage<SyncPreferencesContactsViewModel>
    {
        protected AbstractSyncPreferencesContactsPage() { }
    }
}
