/*
 * Holds the outcome of a sync duplication popup: a numeric confirm result starting at 0, and the
 * conflict data it concerns, starting as null. Each update overwrites the earlier value without
 * any check.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    internal class SyncDuplicationPopupInformation : ISyncDuplicationPopupInformation, IDependencyInjection
    {
        public int ConfirmResult { get; private set; }

        public SyncConflictData? ConflictData { get; private set; }

        public SyncDuplicationPopupInformation()
        {
            ConfirmResult = 0;
            ConflictData = null;
        }

        public void UpdateResult(int result)
        {
            ConfirmResult = result;
        }

        public void UpdateConflictData(SyncConflictData? data)
        {
            ConflictData = data;
        }
    }
}
