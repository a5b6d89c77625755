/*
 * Keeps the last backup's results for the result pages. The overload that takes item results
 * clears and refills both category maps, then sets the count texts, the total size text and the
 * status type from them; the other overloads only swap in the app and IM lists, the locked items
 * or the big folders. A status set through ChangeCurrentBackupStatusType lasts until the next
 * item-result update replaces it.
 */
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Collections;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    /// <summary>
    /// Sorts the results of a backup into succeeded and failed items per category, as
    /// RestoreResultInformations does for a restore, and keeps the apps, locked items and big
    /// folders the engine reports for the result pages.
    /// </summary>
    public class BackupResultInformations : IBackupResultInformations, IDependencyInjection
    {
        /// <summary>
        /// None until ChangeCurrentBackupStatusType or an item-result update sets it.
        /// </summary>
        public BackupStatusType CurrentBackupStatusType { get; private set; } = BackupStatusType.None;

        /// <summary>
        /// A category key appears only once it has an item, so Count here is the number of
        /// categories with successes.
        /// </summary>
        public Dictionary<BnRCategory, List<BackupItemResult>> SucceededItemsBackedUp { get; } = new();

        /// <summary>
        /// A category can be in both maps, when some of its items failed or a document was only
        /// partly backed up.
        /// </summary>
        public Dictionary<BnRCategory, List<BackupItemResult>> FailedItemsBackedUp { get; } = new();

        public List<CategoryApplicationItemInfo> ApplicationInfos { get; private set; } = new();

        public List<LockedItem> LockedItems { get; private set; } = new();

        public List<string> IMList { get; private set; } = new();

        public Dictionary<BnRCategory, List<BigFolder>> BigFolders { get; private set; } = new();

        public string SucceededCount { get; private set; } = string.Empty;

        public string FailedCount { get; private set; } = string.Empty;

        public string TotalSize { get; private set; } = string.Empty;

        public void ChangeCurrentBackupStatusType(BackupStatusType backupStatusType)
        {
            CurrentBackupStatusType = backupStatusType;
        }

        public void UpdateBackupResultData(List<BackupItemResult> backupResults)
        {
            SucceededItemsBackedUp.Clear();
            FailedItemsBackedUp.Clear();
            ulong totalSize = 0;

            foreach (var item in backupResults.OrEmptyIfNull())
            {
                var category = (BnRCategory)item.itemCategory;
                // Every status other than STATUS_SUCCESS counts as failed.
                var isSucceeded = item.bnrStatus == (int)BnRItemStatus.STATUS_SUCCESS;
                // A document item that is only partly backed up is listed as succeeded and as failed.
                var isDocumentPartlyFailed = item.itemType == (int)ItemType.Docs && item.bPartialSuccess;

                if (isSucceeded)
                {
                    // Only succeeded items add to the total, so a partly backed-up document's size
                    // counts once.
                    totalSize += item.fileSize;
                    Add(SucceededItemsBackedUp, category, item);
                }
                if (!isSucceeded || isDocumentPartlyFailed)
                {
                    Add(FailedItemsBackedUp, category, item);
                }
            }

            // The counts are numbers of categories.
            var successCount = SucceededItemsBackedUp.Count;
            // Three failed items in one category give FailedCount "1".
            var failedCount = FailedItemsBackedUp.Count;
            SucceededCount = successCount.ToString();
            FailedCount = failedCount.ToString();
            TotalSize = SizeInBytesToHumanReadableConverter.Convert(totalSize);

            // Failures are checked first: an empty result list gives AllGood, two categories with
            // successes and one with failures give NotAllGood, and failures alone give AllBad.
            if (failedCount == 0)
            {
                CurrentBackupStatusType = BackupStatusType.AllGood;
            }
            else if (successCount > 0)
            {
                CurrentBackupStatusType = BackupStatusType.NotAllGood;
            }
            else
            {
                CurrentBackupStatusType = BackupStatusType.AllBad;
            }
        }

        private static void Add(Dictionary<BnRCategory, List<BackupItemResult>> results, BnRCategory category, BackupItemResult item)
        {
            if (!results.TryGetValue(category, out var list))
            {
                // Created on a category's first item, so no key maps to an empty list.
                results[category] = list = new List<BackupItemResult>();
            }
            list.Add(item);
        }

        public void UpdateBackupResultData(List<CategoryApplicationItemInfo> appInfos, List<string> IMApps)
        {
            // Stores the caller's list instances, not copies, so later changes to them show here.
            ApplicationInfos = appInfos;
            IMList = IMApps;
        }

        public void UpdateBackupResultData(List<LockedItem> lockedItems)
        {
            LockedItems = lockedItems;
        }

        public void UpdateBackupResultData(Dictionary<BnRCategory, List<BigFolder>> bigfolders)
        {
            BigFolders = bigfolders;
        }
    }
}
