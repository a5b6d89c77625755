/*
 * Holds the current backup or restore action as an int, with Reset and Get pairs for the restore
 * and backup selection data.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Services.Interfaces;

public interface IItemService : IDependencyInjection
{
    void SetCurrentBnRAction(int action);

    int GetCurrentBnRAction();

    RestoreSelectionData ResetSelectionData4Restore();

    RestoreSelectionData GetSelectionData4Restore();

    BackupSelectionData ResetSelectionData4Backup();

    BackupSelectionData GetSelectionData4Backup();
}
