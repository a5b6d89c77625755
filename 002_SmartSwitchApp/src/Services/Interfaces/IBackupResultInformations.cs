/*
 * Shared store for one backup run's outcome: the succeeded and failed items per category,
 * applications, locked items and big folders. It also exposes summary counts and total size, as
 * display strings. Each UpdateBackupResultData overload fills one part of this data.
 */
using System.Collections.Generic;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Services.Interfaces;
public interface IBackupResultInformations : IDependencyInjection
{
    BackupStatusType CurrentBackupStatusType { get; }
    Dictionary<BnRCategory, List<BackupItemResult>> SucceededItemsBackedUp { get; }
    Dictionary<BnRCategory, List<BackupItemResult>> FailedItemsBackedUp { get; }
    List<CategoryApplicationItemInfo> ApplicationInfos { get; }
    List<LockedItem> LockedItems { get; }
    List<string> IMList { get; }
    Dictionary<BnRCategory, List<BigFolder>> BigFolders { get; }

    string SucceededCount { get; }
    string FailedCount { get; }
    string TotalSize { get; }

    void ChangeCurrentBackupStatusType(BackupStatusType backupStatusType);
    void UpdateBackupResultData(List<BackupItemResult> backupResults);
    /// <summary>
    /// The applications and the IMList strings arrive together in a single call.
    /// </summary>
    void UpdateBackupResultData(List<CategoryApplicationItemInfo> appInfos, List<string> IMApps);
    void UpdateBackupResultData(List<LockedItem> lockedItems);
    void UpdateBackupResultData(Dictionary<BnRCategory, List<BigFolder>> bigfolders);
}
