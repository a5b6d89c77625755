/*
 * Shared store for one restore run's outcome, with the same result lists as the backup store. It
 * adds an excluded count, flags for one-file and Apple sources, and a setter for the restore
 * action type. Each update overload fills one part of the data: the overall results, the
 * applications or the locked items.
 */
using System.Collections.Generic;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Services.Interfaces;
public interface IRestoreResultInformations : IDependencyInjection
{
    BackupStatusType CurrentBackupStatusType { get; }
    Dictionary<BnRCategory, List<BackupItemResult>> SucceededItemsRestore { get; }
    Dictionary<BnRCategory, List<BackupItemResult>> FailedItemsRestore { get; }
    List<CategoryApplicationItemInfo> ApplicationInfos { get; }
    List<LockedItem> LockedItems { get; }
    List<string> IMList { get; }
    Dictionary<BnRCategory, List<BigFolder>> BigFolders { get; }
    bool IsOneFile { get; }

    bool IsApple { get; }

    string SucceededCount { get; }
    string ExcludedCount { get; }
    string FailedCount { get; }
    void ChangeCurrentBackupStatusType(BackupStatusType backupStatusType);
    void UpdateRestoreResultData(RestoreResultData restoreResults);
    void UpdateRestoreResultData(List<CategoryApplicationItemInfo> appInfos);
    void UpdateRestoreResultData(List<LockedItem> lockedItems);
    void SetBackupDataType(RestoreActionType type);
}
