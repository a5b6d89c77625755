/*
 * Holds sync conflict data and an int confirm result, each one set through its own Update method.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models.OutlookSync;

namespace SmartSwitchApp.Services.Interfaces;
public interface ISyncDuplicationPopupInformation : IDependencyInjection
{
    SyncConflictData ConflictData { get; }
    int ConfirmResult { get; }

    void UpdateConflictData(SyncConflictData data);

    void UpdateResult(int result);
}
