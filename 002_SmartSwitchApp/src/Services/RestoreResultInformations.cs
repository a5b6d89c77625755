/*
 * Holds the outcome of a restore for the screens that show it. The main UpdateRestoreResultData
 * splits items into succeeded and failed maps by category, orders each list by the category's item
 * order, and derives the count strings and an overall status. The other overloads store app
 * information, from which the instant-messenger names are picked, and locked items.
 * SetBackupDataType records which kind of restore source was used.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.VisualBasic;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    public class RestoreResultInformations : IRestoreResultInformations, IDependencyInjection
    {
        public bool IsOneFile { get; private set; }

        public bool IsApple { get; private set; }

        public BackupStatusType CurrentBackupStatusType { get; private set; }

        public Dictionary<BnRCategory, List<BackupItemResult>> SucceededItemsRestore { get; private set; }

        public Dictionary<BnRCategory, List<BackupItemResult>> FailedItemsRestore { get; private set; }

        public List<CategoryApplicationItemInfo> ApplicationInfos { get; private set; }

        public List<LockedItem> LockedItems { get; private set; }

        public List<string> IMList { get; private set; }

        public Dictionary<BnRCategory, List<BigFolder>> BigFolders { get; private set; }

        public string SucceededCount { get; private set; }

        public string ExcludedCount { get; private set; }

        public string FailedCount { get; private set; }

        public RestoreResultInformations()
        {
            SucceededItemsRestore = new Dictionary<BnRCategory, List<BackupItemResult>>();
            FailedItemsRestore = new Dictionary<BnRCategory, List<BackupItemResult>>();
            ApplicationInfos = new List<CategoryApplicationItemInfo>();
            IMList = new List<string>();
            LockedItems = new List<LockedItem>();
            CurrentBackupStatusType = BackupStatusType.None;
            IsOneFile = false;
            IsApple = false;
        }

        public void ChangeCurrentBackupStatusType(BackupStatusType backupStatusType)
        {
            CurrentBackupStatusType = backupStatusType;
        }

        /// <summary>
        /// Both maps are rebuilt from scratch on each call, so earlier results never mix with new
        /// ones.
        /// </summary>
        public void UpdateRestoreResultData(RestoreResultData restoreResults)
        {
            SucceededItemsRestore.Clear();
            FailedItemsRestore.Clear();

            // A null item list is treated as empty, which leaves both maps empty and sets the
            // status to AllGood because 0 equals 0.
            foreach(var item in restoreResults.ListRestoreItem.OrEmptyIfNull())
            {
                var category = (BnRCategory)item.itemCategory;
                // An item counts as succeeded only when its status equals AllGood; any other
                // status value counts as failed.
                var isSuccessed = item.bnrStatus == (int)BackupStatusType.AllGood;
                // A Docs item with bPartialSuccess is added to both maps: to succeeded when its
                // status is AllGood and also to failed.
                var isDocumentSuccessArchiveFailed = item.itemType == (int)ItemType.Docs && item.bPartialSuccess;

                if (isSuccessed)
                {
                    if(SucceededItemsRestore.ContainsKey(category) == false)
                    {
                        SucceededItemsRestore[category] = new List<BackupItemResult>();
                    }

                    SucceededItemsRestore[category].Add(item);
                }

                if (isSuccessed == false || isDocumentSuccessArchiveFailed == true)
                {
                    if (FailedItemsRestore.ContainsKey(category) == false)
                    {
                        FailedItemsRestore[category] = new List<BackupItemResult>();
                    }

                    FailedItemsRestore[category].Add(item);
                }
            }

            SortItemList(SucceededItemsRestore);
            SortItemList(FailedItemsRestore);

            // These count categories, not items. Example: three succeeded contacts and one failed
            // photo give successCount 1, failedCount 1, total 2, so NotAllGood; a partially
            // successful Docs category also counts once in each map.
            var successCount = SucceededItemsRestore.Count;
            var failedCount = FailedItemsRestore.Count;

            SucceededCount = successCount.ToString();
            FailedCount = failedCount.ToString();
            ExcludedCount = string.Empty;

            var totalCount = successCount + failedCount;
            // Equality means failedCount is 0, which includes the empty case, so no items at all
            // report AllGood.
            if (successCount == totalCount)
            {
                CurrentBackupStatusType = BackupStatusType.AllGood;
            }
            else if (successCount > 0 && successCount < totalCount)
            {
                CurrentBackupStatusType = BackupStatusType.NotAllGood;
            }
            else if (failedCount == totalCount)
            {
                CurrentBackupStatusType = BackupStatusType.AllBad;
            }
            else
            {
                CurrentBackupStatusType = BackupStatusType.None;
            }
        }

        /// <summary>
        /// Items are ordered by the position of their itemType in the category's array from
        /// CategoryListItemDictionary; categories missing from it keep their insertion order.
        /// </summary>
        private void SortItemList(Dictionary<BnRCategory, List<BackupItemResult>> dic)
        {
            foreach (var keyVal in dic.OrEmptyIfNull())
            {
                var key = keyVal.Key;
                var value = keyVal.Value;

                if (Dictionaries.CategoryListItemDictionary.TryGetValue(key, out var arrItems))
                {
                    value.Sort((item1, item2) =>
                    {
                        if (item1.itemType == item2.itemType)
                        {
                            return 0;
                        }

                        // A type missing from the array gives index -1 and so sorts ahead of
                        // listed types. Ties on equal index return -1, not 0, and List.Sort is not
                        // stable, so the relative order of items with equal rank is not
                        // guaranteed.
                        int indexOfItem1 = Array.IndexOf(arrItems, (ItemType)item1.itemType);
                        int indexOfItem2 = Array.IndexOf(arrItems, (ItemType)item2.itemType);

                        if (indexOfItem1 <= indexOfItem2)
                        {
                            return -1;
                        }

                        return 1;
                    });
                }
            }
        }

        /// <summary>
        /// The caller's list is stored by reference, and IMList is rebuilt from it on each call.
        /// </summary>
        public void UpdateRestoreResultData(List<CategoryApplicationItemInfo> appInfos)
        {
            ApplicationInfos = appInfos;
            IMList.Clear();

            foreach (var info in appInfos)
            {
                // Matching uses the icon file name without extension; for example, an IconPath
                // ending in "com.whatsapp.png" gives "com.whatsapp", so that item's ItemName is
                // added to IMList.
                var fileName = Path.GetFileNameWithoutExtension(info.IconPath);
                if (fileName.Equals("com.kakao.talk") || fileName.Equals("jp.naver.line.android") || fileName.Equals("com.whatsapp"))
                {
                    IMList.Add(info.ItemName);
                }
            }
        }

        public void UpdateRestoreResultData(List<LockedItem> lockedItems)
        {
            // Stores the caller's list by reference; later changes the caller makes to it show up
            // here.
            LockedItems = lockedItems;
        }

        public void SetBackupDataType(RestoreActionType type)
        {
            // Both flags are set on every call, so any other action type clears both.
            IsOneFile = type == RestoreActionType.ONE_FILE;
            IsApple = type == RestoreActionType.APPLE;
        }
    }
}
