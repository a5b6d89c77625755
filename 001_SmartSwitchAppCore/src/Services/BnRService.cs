/*
 * Connects the backup-and-restore (BnR) layer to BnRHelper. Request methods pass their arguments
 * straight to BnRHelper. Results come back later on four callback methods: OnBnRStatus,
 * OnBnRCategoryDataLoaded, OnBnRBackupResultInfo and OnRestoreSelectionCallback. Each callback is
 * registered once and kept referenced in CallBacks, reads raw pointers and counts with
 * Marshal.PtrToStructure or MarshalingUtil, and raises managed objects through the public Action
 * properties. The backup history is held in BackupDataItems: a loaded list replaces it, a backup
 * with history adds an entry at the front, and DeleteBackupFile removes entries. Mapping helpers
 * fold detailed item types into representative types and top-level categories.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.Services
{
    public class BnRService : IBnRService, IDependencyInjection
    {
        /// <summary>
        /// Each event is a single Action slot, so assigning one replaces any earlier handler. Every
        /// invocation uses ?., so an unassigned slot is skipped. Handlers run on whatever thread
        /// called the callback method that raises them.
        /// </summary>
        public Action<object> OnSupportCategoryLoaded { get; set; }
        public Action<double> OnBnRProgressEvent { get; set; }
        public Action<FileNameJobChangedInfo> OnBnRFilenameChangedEvent { get; set; }
        public Action<FileNameListingChangedInfo> OnBnRLoadingEvent { get; set; }
        public Action<int, object> OnBnRCategoryLoadedEvent { get; set; }
        public Action<object> OnThumbnailLoaded { get; set; }
        public Action<List<BackupItemResult>> OnBackupCompleted { get; set; }
        public Action<object> OnRestoreCompleted { get; set; }
        public Action<ulong> OnBnRRemainingTime { get; set; }
        public Action<BnRItemStatusInfo> OnBnRItemProgress { get; set; }
        public Action OnFailed { get; set; }
        public Action<object> OnPopupFailedEvent { get; set; }
        public Action<object> OnBnRBackupResultInfoEvent { get; set; }
        public Action<object> OnFillBackupCategoryDataEvent { get; set; }
        public Action<object> OnLoadManualFileInfoEvent { get; set; }
        public Action<object> OnAddBackupHistoryInFolderEvent { get; set; }
        public Action<object> OnBackupCompletedWithBackupHistoryEvent { get; set; }
        public Action<BnRPopupInfo> OnPopupEventArrived { get; set; }
        public Action<object> OnCheckInstallIOSApp { get; set; }
        public Action<object> OnRestoreAlertPopup { get; set; }
        public Action<BnRCSVFileInfo> OnLoadCSVFile { get; set; }
        public Action<bool> OnSaveCSVFileEvent { get; set; }
        public Action<int> OnBnRStartEvent { get; set; }

        /// <summary>
        /// Backup history shared by several methods. OnLoadBackupDataListCompleted replaces it,
        /// DoBackupCompletedWithBackupHistory inserts at the front, DeleteBackupFile removes
        /// entries and GetBackupDataHistory returns it. It is null until a list is loaded or
        /// assigned, which the ?. checks in those methods allow for.
        /// </summary>
        public ObservableCollection<BackupDataItem> BackupDataItems { get; set; }

        /// <summary>
        /// Every delegate handed to BnRHelper is stored here, so each stays referenced by this
        /// instance while it is in the set. Because of the null checks in the registering methods,
        /// each callback field gets one delegate instance, and the set holds each of those once.
        /// </summary>
        private readonly HashSet<Delegate> CallBacks;
        /// <summary>
        /// Each callback field is created on first need and then reused, so BnRHelper receives the
        /// same delegate instance for a given callback kind. StopBnRService resets only this status
        /// field.
        /// </summary>
        private BnRHelper.OnBnRStatus OnBnRStatusCallBack = null;
        private BnRHelper.OnBnRCategoryDataLoaded OnBnRCategoryLoadedCallBack = null;
        private BnRHelper.OnBnRBackupResultInfo OnBnRBackupResultInfoCallBack = null;
        private BnRHelper.OnRestoreSelectionCallback OnRestoreSelectionCallBack = null;
        /// <summary>
        /// Read and written only through GetFUSBnRMode and SetFUSBnRMode. Nothing in this class
        /// passes it to BnRHelper or branches on it.
        /// </summary>
        private bool _bFUSBnRMode = false;

        public BnRService()
        {
            this.CallBacks = new HashSet<Delegate>();
        }

        public void InitBnRService()
        {
            // The null check makes repeated calls do nothing. The status callback is created,
            // stored in CallBacks and given to InitBnRSupporter once. After StopBnRService clears
            // the field, the next call initializes again.
            if (OnBnRStatusCallBack == null)
            {
                OnBnRStatusCallBack = OnBnRStatus;
                CallBacks.Add(OnBnRStatusCallBack);
                BnRHelper.InitBnRSupporter(OnBnRStatusCallBack);
            }
        }

        /// <summary>
        /// Stops BnRHelper first, then drops every held delegate and resets only the status
        /// callback field. The category, result-info and restore-selection fields keep their
        /// delegates. Later calls to their registering methods therefore reuse those delegates
        /// without adding them back to CallBacks.
        /// </summary>
        public void StopBnRService(bool destroy)
        {
            BnRHelper.StopBnRSupporter(destroy);
            CallBacks.Clear();
            OnBnRStatusCallBack = null;
        }

        /// <summary>
        /// Returns nothing. In this class OnSupportCategoryLoaded is raised only by
        /// DoGetSupportedItems, when OnBnRStatus receives the GetSupportedItems status.
        /// </summary>
        public void GetSupportCategories()
        {
            BnRHelper.GetSupportCategories();
        }

        public string LoadSupportFiles4FindFile()
        {
            return BnRHelper.LoadSupportFiles4FindFile();
        }

        /// <summary>
        /// Each array is passed with its own count, and both go to BnRHelper unchanged. Nothing
        /// here checks that a count matches its array's length. BnRHelper's boolean is logged and
        /// then returned as is.
        /// </summary>
        public bool BeforeStartBackup(string backupPath, BnRSelectedItem[] selectedItems, int countOfSelectedItems, int contactSaveType, MessagePeriodsItem period, SFile[] files, int countOfFiles, BnRMediaStorageType[] mediaStorageTypes, int countOfMediaStorageTypes, ApkListWrapper[] apks, int countOfApk, SecurefolderCategoryItem[] secureFolderCategories, int countOfSecurefolderCategories, AdaptiveItem[] adaptiveItems, int countOfAdaptiveItem, string strWatchBackupIds)
        {
            var result = BnRHelper.BeforeStartBackup(backupPath, selectedItems, countOfSelectedItems, contactSaveType, period, files, countOfFiles, mediaStorageTypes, countOfMediaStorageTypes, apks, countOfApk, secureFolderCategories, countOfSecurefolderCategories, adaptiveItems, countOfAdaptiveItem, strWatchBackupIds);
            Logger.Instance.LogMessage($"BeforeStartBackup --> {result}");
            return result;
        }

        /// <summary>
        /// Takes no arguments, so anything the backup works on has to be held by BnRHelper already.
        /// The returned string is passed through unchanged.
        /// </summary>
        public string StartBackup()
        {
            return BnRHelper.StartBackup();
        }

        /// <summary>
        /// Works like BeforeStartBackup: every selection array goes out with its own count, along
        /// with isOneFile, the manual-restore item and the CSV mapping settings. The boolean result
        /// is logged and returned unchanged.
        /// </summary>
        public bool BeforeStartRestore(string backupPath, int[] selectedCategories, int countOfSelectedCategories, int[] supportedItems, int countOfSupportedItems, SContactItem[] contactAccounts, int countOfContactAccounts, MessagePeriodsItem period, int[] quavilorApps, int countOfQuavilorApps, string adaptiveApps, string selectedAppIDs, string strWatchBackupIds, int[] subSettingsSelected, int countOfSubSettings, 
            SFile[] files, int countOfFiles, int[] selectedOriginalCategories, int countOfSelectedOriginalCategories, bool isOneFile, SManualRestoreInfo manuallyItem, CSVMappingSetting[] csvMapSettings, int countOfCSVMapSettings)
        {
            var result = BnRHelper.BeforeStartRestore(backupPath, selectedCategories, countOfSelectedCategories,
                supportedItems, countOfSupportedItems, contactAccounts, countOfContactAccounts, period, quavilorApps, countOfQuavilorApps, adaptiveApps, selectedAppIDs, strWatchBackupIds, subSettingsSelected, countOfSubSettings, 
                files, countOfFiles, selectedOriginalCategories, countOfSelectedOriginalCategories, isOneFile, manuallyItem, csvMapSettings, countOfCSVMapSettings);
            Logger.Instance.LogMessage($"BeforeStartRestore --> {result}");
            return result;
        }

        /// <summary>
        /// Passes nothing, so the restore runs on whatever BnRHelper already holds. Restore results
        /// are raised from DoRestoreCompleted when the status callback reports RestoreCompleted.
        /// </summary>
        public void StartRestore()
        {
            BnRHelper.StartRestore();
        }

        public void BnRCancel()
        {
           BnRHelper.BnRCancel();
        }

        /// <summary>
        /// Status callback given to BnRHelper in InitBnRService. The meaning of arg1 and arg2
        /// depends on the status. Usually arg1 points to one structure of a status-specific type.
        /// In the completion, supported-items and thumbnail cases, arg1 points to an array and arg2
        /// to an int holding its length. Statuses with no case are ignored.
        /// </summary>
        public void OnBnRStatus(BnRStatus status, IntPtr arg1, IntPtr arg2)
        {
            switch (status)
            {
                case BnRStatus.BnRDeviceJob:
                    var deviceJobInfo = Marshal.PtrToStructure<BnRDeviceJobInfo>(arg1);
                    OnBnRDeviceJob(deviceJobInfo);
                    break;

                case BnRStatus.BnRProgressChanged:
                    var progressChanged = Marshal.PtrToStructure<BnRProgressChangedInfo>(arg1);
                    // Listeners get the overall position UCurrentTotalPos, while the log line
                    // shows the share of the current task. For example, NCurrent 25 and NTotal 200
                    // give 25 * 100 / 200 = 12.5%.
                    OnBnRProgressEvent?.Invoke(progressChanged.UCurrentTotalPos);
                    Logger.Instance.LogMessage($"BnRProgressChanged : {progressChanged.TypeTask}, {progressChanged.TypePims}, {(double)(progressChanged.NCurrent * 100) / progressChanged.NTotal}%");
                    break;

                case BnRStatus.FileNameListingChanged:
                    var listingChanged = Marshal.PtrToStructure<FileNameListingChangedInfo>(arg1);
                    OnBnRLoadingEvent?.Invoke(listingChanged);
                    // A loading-progress notice logs its display text and percent; any other
                    // listing notice logs the file name being listed.
                    Logger.Instance.LogMessage(listingChanged.bLoadingProgress? 
                        "FileNameListingChanged event : " + listingChanged.DisplayText + ",  " + listingChanged.Percent
                        : "FileNameListingChanged event : " + listingChanged.FileName);
                    break;

                case BnRStatus.FileNameJobChanged:
                    var nameJobChanged = Marshal.PtrToStructure<FileNameJobChangedInfo>(arg1);
                    OnBnRFilenameChangedEvent?.Invoke(nameJobChanged);
                    Logger.Instance.LogMessage("FileNameJobChanged event is come");
                    break;

                case BnRStatus.BackupCompleted:
                    DoBackupCompleted(arg1, arg2);
                    break;

                case BnRStatus.RestoreCompleted:
                    DoRestoreCompleted(arg1, arg2);
                    break;

                case BnRStatus.Failed:
                    Logger.Instance.LogMessage("Failed event is come");
                    OnFailed?.Invoke();
                    break;
                case BnRStatus.GetSupportedItems:
                    DoGetSupportedItems(arg1, arg2);
                    break;
                case BnRStatus.BnRTimeLeft:
                    var leftTimeInfo = Marshal.PtrToStructure<BnRTimeLeftInfo>(arg1);
                    OnBnRRemainingTime?.Invoke(leftTimeInfo.Seconds);
                    break;
                case BnRStatus.BnRItemStatusInfo:
                    Logger.Instance.LogMessage("BnRItemStatusInfo event is come");
                    var bnrItemStatusInfo = Marshal.PtrToStructure<BnRItemStatusInfo>(arg1);
                    OnBnRItemProgress?.Invoke(bnrItemStatusInfo);
                    break;
                case BnRStatus.PopupFailedEvent:
                    Logger.Instance.LogMessage("Failed event is come");
                    var failEvent = Marshal.PtrToStructure<BnRPopupFailInfo>(arg1);
                    OnPopupFailedEvent?.Invoke(failEvent);
                    break;
                case BnRStatus.PopupEventArrived:
                    Logger.Instance.LogMessage("Failed event is come");
                    var bnrPopupInfo = Marshal.PtrToStructure<BnRPopupInfo>(arg1);
                    OnPopupEventArrived?.Invoke(bnrPopupInfo);
                    break;
                case BnRStatus.BnRStartProgress:
                    // Here arg1 points to a bare int rather than a structure, and that int is
                    // passed on unchanged.
                    var progress = Marshal.PtrToStructure<int>(arg1);
                    OnBnRStartEvent?.Invoke(progress);
                    break;
                case BnRStatus.BackupCompletedWithBackupHistory:
                    DoBackupCompletedWithBackupHistory(arg1);
                    break;
                case BnRStatus.ThumbnailLoaded:
                    DoThumbnailLoaded(arg1, arg2);
                    break;
                case BnRStatus.CheckInstallIOSApp:
                    var installedIOS = Marshal.PtrToStructure<bool>(arg1);
                    OnCheckInstallIOSApp?.Invoke(installedIOS);
                    break;
                case BnRStatus.RestoreAlertPopup:
                    // The int at arg1 is cast to AlertPopupType without a range check, so a value
                    // outside the enum still reaches listeners.
                    var alerType = (AlertPopupType)Marshal.PtrToStructure<int>(arg1);
                    OnRestoreAlertPopup?.Invoke(alerType);
                    break;
                case BnRStatus.LoadCSVFileInfo:
                    DoLoadCSVFileInfo(arg1);
                    break;
                case BnRStatus.SaveCSVFileEvent:
                    var saveResult = Marshal.PtrToStructure<bool>(arg1);
                    OnSaveCSVFileEvent?.Invoke(saveResult);
                    break;
            }
        }

        /// <summary>
        /// Handles one new history entry. MarshalToBackupDataInfo is asked for exactly one item,
        /// and listeners get that item, or null if the list came back empty. The item is then
        /// placed at index 0 of BackupDataItems, so the newest backup comes first.
        /// </summary>
        private void DoBackupCompletedWithBackupHistory(IntPtr arg1)
        {
            try
            {
                var data = MarshalingUtil.MarshalToBackupDataInfo(arg1, 1);
                OnBackupCompletedWithBackupHistoryEvent?.Invoke(data.FirstOrDefault());
                // Inserting only when an item exists keeps First() from throwing on an empty list.
                // The ?. skips the insert when no history has been loaded yet.
                if (data.Count > 0)
                {
                    BackupDataItems?.Insert(0, data.First());
                }
            }
            catch(Exception ex)
            {
                // A failure is reported to listeners as a null item rather than as no call at all.
                Logger.Instance.WriteErrorLog(ex);
                OnBackupCompletedWithBackupHistoryEvent?.Invoke(null);
            }
        }

        /// <summary>
        /// arg2 points to the element count, and arg1 to a packed array of IsAppListFileInfo. A
        /// count of zero or less yields an empty list, which is still raised.
        /// </summary>
        private void DoThumbnailLoaded(IntPtr arg1, IntPtr arg2)
        {
            var arg1Count = Marshal.PtrToStructure<int>(arg2);
            int currentSize = Marshal.SizeOf(typeof(IsAppListFileInfo));
            var listThumbnails = new List<IsAppListFileInfo>();

            for (int i = 0; i < arg1Count; i++)
            {
                // Element i is read at arg1 + i * SizeOf(IsAppListFileInfo). With a 40-byte
                // element, for example, the third element starts 80 bytes in.
                var lpItem = Marshal.PtrToStructure<IsAppListFileInfo>(IntPtr.Add(arg1, i * currentSize));
                listThumbnails.Add(lpItem);
            }

            OnThumbnailLoaded?.Invoke(listThumbnails);
        }

        /// <summary>
        /// Builds a BnRCSVFileInfo from the wrapper at arg1. The file info is cast across to the
        /// managed nested type, and the header names come from the csvHeader array of BasicString.
        /// </summary>
        private void DoLoadCSVFileInfo(IntPtr arg1)
        {
            var bnrCvsFileInfo = Marshal.PtrToStructure<BnRCSVFileInfoWrapper>(arg1);
            var result = new BnRCSVFileInfo();
            result.csvFileInfo = (BnRCSVFileInfo.CSVFielInfo)bnrCvsFileInfo.csvFileInfo;
            // csvHeaderFields is assigned only when at least one header field exists. With none,
            // it keeps whatever value the new object starts with.
            if (bnrCvsFileInfo.headerFieldsCount > 0)
            {
                var arrayCount = bnrCvsFileInfo.headerFieldsCount;
                int currentSize = Marshal.SizeOf(typeof(BasicString));
                var headerFields = new List<string>();
                for (int i = 0; i < arrayCount; i++)
                {
                    var headItem = Marshal.PtrToStructure<BasicString>(IntPtr.Add(bnrCvsFileInfo.csvHeader, i * currentSize));
                    // A null string in the array becomes an empty string, so the list has one
                    // non-null entry per header field.
                    headerFields.Add(headItem.Data ?? "");
                }

                result.csvHeaderFields = headerFields;
            }

            OnLoadCSVFile?.Invoke(result);
        }

        /// <summary>
        /// Builds the restore result from an array at arg1 whose length is the int at arg2. Each
        /// entry is copied field by field into a new BackupItemResult, including
        /// nMessagePeriodType, which the backup path does not copy.
        /// </summary>
        private void DoRestoreCompleted(IntPtr arg1, IntPtr arg2)
        {
            // Progress is forced to 100 before the results are raised. The calling thread then
            // waits 100 ms, so listeners get the full progress value ahead of the completion
            // event, with a gap between them.
            OnBnRProgressEvent?.Invoke(100);
            Thread.Sleep(100);

            Logger.Instance.LogMessage("RestoreCompleted event is come");
            var itemSize = Marshal.PtrToStructure<int>(arg2);
            int currentSize = Marshal.SizeOf(typeof(BackupItemResult));
            var itemList = new List<BackupItemResult>();
            for (int i = 0; i < itemSize; i++)
            {
                var tempItem = Marshal.PtrToStructure<BackupItemResult>(IntPtr.Add(arg1, i * currentSize));
                var itemBackupResult = new BackupItemResult
                {
                    itemType = tempItem.itemType,
                    itemCategory = tempItem.itemCategory,
                    bnrStatus = tempItem.bnrStatus,
                    error = tempItem.error,
                    bPartialSuccess = tempItem.bPartialSuccess,
                    messagesNotTransfer = tempItem.messagesNotTransfer,
                    nItemCount = tempItem.nItemCount,
                    fileSize = tempItem.fileSize,
                    bIncludeIWorkData = tempItem.bIncludeIWorkData,
                    strErrorCode = tempItem.strErrorCode,
                    nMessagePeriodType = tempItem.nMessagePeriodType,
                };
                itemList.Add(itemBackupResult);
            }

            // Restore results are wrapped in a RestoreResultData, whereas DoBackupCompleted raises
            // the bare list.
            var result = new RestoreResultData();
            result.ListRestoreItem = itemList;

            OnRestoreCompleted?.Invoke(result);
        }

        /// <summary>
        /// Follows the same steps as DoRestoreCompleted. The difference is that the copy leaves
        /// nMessagePeriodType at its default, and the list goes straight to OnBackupCompleted.
        /// </summary>
        private void DoBackupCompleted(IntPtr arg1, IntPtr arg2)
        {
            OnBnRProgressEvent?.Invoke(100);
            Thread.Sleep(100);

            Logger.Instance.LogMessage("BackupCompleted event is come");
            var itemSize = Marshal.PtrToStructure<int>(arg2);
            int currentSize = Marshal.SizeOf(typeof(BackupItemResult));
            var itemList = new List<BackupItemResult>();
            for (int i = 0; i < itemSize; i++)
            {
                var tempItem = Marshal.PtrToStructure<BackupItemResult>(IntPtr.Add(arg1, i * currentSize));
                var itemBackupResult = new BackupItemResult
                {
                    itemType = tempItem.itemType,
                    itemCategory = tempItem.itemCategory,
                    bnrStatus = tempItem.bnrStatus,
                    error = tempItem.error,
                    bPartialSuccess = tempItem.bPartialSuccess,
                    messagesNotTransfer = tempItem.messagesNotTransfer,
                    nItemCount = tempItem.nItemCount,
                    fileSize = tempItem.fileSize,
                    bIncludeIWorkData = tempItem.bIncludeIWorkData,
                    strErrorCode = tempItem.strErrorCode
                };
                itemList.Add(itemBackupResult);
            }
            OnBackupCompleted?.Invoke(itemList);
        }

        /// <summary>
        /// arg2 points to the category count, and arg1 to an array of CategoryInfoWrapper. Each
        /// wrapper carries two more int arrays, its item types and its backup-alert item types,
        /// each with its own count. Those ints are cast to ItemType.
        /// </summary>
        private void DoGetSupportedItems(IntPtr arg1, IntPtr arg2)
        {
            Logger.Instance.LogMessage("GetSupportedItems event is come");
            var retData = new ObservableCollection<Category>();
            var arrayCount = Marshal.PtrToStructure<int>(arg2);
            int currentSize = Marshal.SizeOf(typeof(CategoryInfoWrapper));

            for (int i = 0; i < arrayCount; i++)
            {
                var lpItem = Marshal.PtrToStructure<CategoryInfoWrapper>(IntPtr.Add(arg1, i * currentSize));
                List<BnRTypes.ItemType> typeItems = new List<BnRTypes.ItemType>();
                for (int k = 0; k < lpItem.countOfItem; k++)
                {
                    // Entries are read at a fixed 4-byte stride, the size of an int. With
                    // countOfItem 3, the reads are at offsets 0, 4 and 8 from _vtItem.
                    int type = Marshal.PtrToStructure<int>(IntPtr.Add(lpItem._vtItem, k * 4));
                    typeItems.Add((ItemType)type);
                }
                List<BnRTypes.ItemType> alertItems = new List<BnRTypes.ItemType>();
                for (int k = 0; k < lpItem.countOfBackupAlertItem; k++)
                {
                    int type = Marshal.PtrToStructure<int>(IntPtr.Add(lpItem._vtBackupAlertItem, k * 4));
                    alertItems.Add((ItemType)type);
                }
                // IsLastItem is set to false for every category built here; this method never
                // marks the final one.
                var tempItem = new Category
                {
                    CategoryNum = lpItem._category,
                    Selected = lpItem._bChecked,
                    IconPath = lpItem._iconResource,
                    Name = lpItem._strCategoryName,
                    items = typeItems,
                    backupAlertItems = alertItems,
                    IsExternalItem = lpItem._bIsExternal,
                    IsLastItem = false,
                };
                retData.Add(tempItem);
            }

            // The whole collection is raised once, after every category has been read.
            OnSupportCategoryLoaded?.Invoke(retData);
        }

        public void SaveCSVFile(string backupFilePath, string targetPath, StrResItem[] list, int listSize)
        {
            BnRHelper.SaveCSVFile(backupFilePath, targetPath, list, listSize);
        }

        /// <summary>
        /// Only logs. After the arrival line it writes a result line only for the end of a
        /// FileTrasferWaitForever job, choosing success or fail by whether ErrorCode is zero. Any
        /// other job type or event is just logged as having arrived.
        /// </summary>
        private void OnBnRDeviceJob(BnRDeviceJobInfo info)
        {
            Logger.Instance.LogMessage("BnRDeviceJob event is come");

            if (info.Arg.DeviceJobType == DeviceJobType.FileTrasferWaitForever &&
                info.Arg.EventType == DeviceJobEventType.Event_JobEnd)
            {
                if (info.Arg.ErrorCode == 0)
                {
                    Logger.Instance.LogMessage("FileTrasferWaitForever success");
                }
                else
                {
                    Logger.Instance.LogMessage("FileTrasferWaitForever fail");
                }
            }
        }

        /// <summary>
        /// Creates the category-data callback on first use and shares it with LoadAllCategories, so
        /// both give BnRHelper the same delegate and it is added to CallBacks once. The data itself
        /// arrives in OnBnRCategoryDataLoaded.
        /// </summary>
        public void LoadBnRCategoryData(int category)
        {
            if (OnBnRCategoryLoadedCallBack == null)
            {
                OnBnRCategoryLoadedCallBack = OnBnRCategoryDataLoaded;
                CallBacks.Add(OnBnRCategoryLoadedCallBack);
            }
            BnRHelper.LoadBnRCategoryData(category, OnBnRCategoryLoadedCallBack);
        }

        public void LoadThumbnail(string type, IsAppListFileInfo[] info, int countOfInfo, string targetPath)
        {
            BnRHelper.LoadThumbnail(type, info, countOfInfo, targetPath);
        }

        /// <summary>
        /// Picks a MarshalingUtil reader by category. The settings and wearables readers get only
        /// the pointer, not the count. A category with no case leaves categoryData null, and the
        /// event is still raised with that null.
        /// </summary>
        public void OnBnRCategoryDataLoaded(int category, IntPtr data, int count)
        {
            try
            {
                object categoryData = null;
                switch (category)
                {
                    case (int)BnRCategory.Messages_Category:
                        categoryData = MarshalingUtil.MarshalToMessage(data, count);
                        break;
                    case (int)BnRCategory.Settings_Category:
                        categoryData = MarshalingUtil.MarshalToSettings(data);
                        break;
                    case (int)BnRCategory.Apps_Category:
                        categoryData =
                            MarshalingUtil.MarshalToApplication(data, count, isRestore: false);
                        break;
                    case (int)BnRCategory.GalaxyWearable_Category:
                        categoryData = MarshalingUtil.MarshalToWearables(data);
                        break;
                    // These eight media categories all go through the same multimedia marshaler,
                    // which is given the category to tell them apart.
                    case (int)BnRCategory.Audio_Category:
                    case (int)BnRCategory.Videos_Category:
                    case (int)BnRCategory.Images_Category:
                    case (int)BnRCategory.DocFiles_Category:
                    case (int)BnRCategoryEx.Images_Category_EX:
                    case (int)BnRCategoryEx.Videos_Category_EX:
                    case (int)BnRCategoryEx.Audio_Category_EX:
                    case (int)BnRCategoryEx.DocFiles_Category_EX:
                        categoryData = MarshalingUtil.MarshalToMultimedia(category, data, count);
                        break;
                }
                OnBnRCategoryLoadedEvent?.Invoke(category, categoryData);
            }
            catch (Exception ex)
            {
                // On a marshaling error the event is not raised at all.
                Logger.Instance.WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Registers the result-info callback once, the same way LoadBnRCategoryData does, then
        /// asks BnRHelper for one kind of result. The data comes back in OnBnRBackupResultInfo.
        /// </summary>
        public void GetBackupResultInfo(BnRResultType type)
        {
            if (OnBnRBackupResultInfoCallBack == null)
            {
                OnBnRBackupResultInfoCallBack = OnBnRBackupResultInfo;
                CallBacks.Add(OnBnRBackupResultInfoCallBack);
            }
            BnRHelper.GetBackupResultInfo(type, OnBnRBackupResultInfoCallBack);
        }

        /// <summary>
        /// Only AppItem, LockedItem and BigFolderInfo produce an event. All three go through the
        /// single OnBnRBackupResultInfoEvent, so listeners tell them apart by the object's type.
        /// Any other type, or a marshaling error, raises nothing. The big-folder reader is given
        /// only the pointer.
        /// </summary>
        public void OnBnRBackupResultInfo(BnRResultType type, IntPtr data, int count)
        {
            try
            {
                if (type == BnRResultType.AppItem)
                {
                    var appsTimes = MarshalingUtil.MarshalToCategoryApplicationItemInfo(data, count);
                    OnBnRBackupResultInfoEvent?.Invoke(appsTimes);
                }
                else if (type == BnRResultType.LockedItem)
                {
                    var lockedItems = MarshalingUtil.MarshalToLockedItems(data, count);
                    OnBnRBackupResultInfoEvent?.Invoke(lockedItems);
                }
                else if(type == BnRResultType.BigFolderInfo)
                {
                    var bigFolders = MarshalingUtil.MarshalToBigfolder(data);
                    OnBnRBackupResultInfoEvent?.Invoke(bigFolders);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Folds related item types onto one representative type. Checks run in order and the first
        /// match wins, so a type found in more than one list gets the earlier list's result. For
        /// example, Worldclock gives Alarm, a type in ItemAppSettings gives Radio, a type in
        /// ItemPersonalSettings gives RuneStone, and a type in no list comes back unchanged. The
        /// END_ITEM start value is always overwritten.
        /// </summary>
        public BnRTypes.ItemType GetRepresentativeType(BnRTypes.ItemType itemType)
        {
            var type = ItemType.END_ITEM;
            if(itemType == ItemType.Alarm || 
                itemType == ItemType.Worldclock)
            {
                type = ItemType.Alarm;
            }
            else if(ItemCategoryHomeScreen.Contains(itemType))
            {
                type = ItemType.HomeScreen;
            }
            else if (ItemAppSettings.Contains(itemType))
            {
                type = ItemType.Radio;
            }
            else if (ItemPhoneSettings.Contains(itemType))
            {
                type = ItemType.Configuration;
            }
            else if (ItemPersonalSettings.Contains(itemType))
            {
                type = ItemType.RuneStone;
            }
            else if(itemType == ItemType.Task || 
                itemType == ItemType.Calendar)
            {
                type = ItemType.SPlanner;
            }
            else
            {
                type = itemType;
            }

            return type;
        }

        /// <summary>
        /// Maps an item type to its top-level category by testing the lists imported through using
        /// static, in the order written. The first list containing the type decides. A type found
        /// in none of them yields END_CATEGORY.
        /// </summary>
        public BnRTypes.BnRCategory GetBnRItemCategory(BnRTypes.ItemType type)
        {
            var itemCategory = BnRCategory.END_CATEGORY;
            if (ItemCategoryCallContacts.Contains(type))
            {
                itemCategory = BnRCategory.CallContacts_Category;
            }
            else if (ItemCategoryMessages.Contains(type))
            {
                itemCategory = BnRCategory.Messages_Category;
            }
            else if (ItemCategoryApps.Contains(type))
            {
                itemCategory = BnRCategory.Apps_Category;
            }
            else if (ItemCategoryGalaxyWearable.Contains(type))
            {
                itemCategory = BnRCategory.GalaxyWearable_Category;
            }
            else if (ItemCategoryHomeScreen.Contains(type))
            {
                itemCategory = BnRCategory.HomeScreen_Category;
            }
            else if (ItemCategorySettings.Contains(type))
            {
                itemCategory = BnRCategory.Settings_Category;
            }
            else if (ItemCategoryImages.Contains(type))
            {
                itemCategory = BnRCategory.Images_Category;
            }
            else if (ItemCategoryVideos.Contains(type))
            {
                itemCategory = BnRCategory.Videos_Category;
            }
            else if (ItemCategoryAudio.Contains(type))
            {
                itemCategory = BnRCategory.Audio_Category;
            }
            else if (ItemCategoryDocFiles.Contains(type))
            {
                itemCategory = BnRCategory.DocFiles_Category;
            }

            return itemCategory;
        }

        /// <summary>
        /// Returns nothing. The list is stored by OnLoadBackupDataListCompleted, which
        /// OnRestoreSelectionCallback calls for LoadBackupHistoryListCompleted, so that handler
        /// must be registered through SetRestoreSelectionHandler.
        /// </summary>
        public void LoadBackupDataList()
        {
            BnRHelper.LoadBackupDataList();
        }

        /// <summary>
        /// Replaces BackupDataItems with a new collection rather than filling the old one. Code
        /// still holding the earlier collection, such as one returned by GetBackupDataHistory,
        /// keeps the old entries. On failure an empty collection is stored, so later uses find a
        /// non-null list.
        /// </summary>
        public void OnLoadBackupDataListCompleted(IntPtr data, int itemSize)
        {
            try
            {
                var backupData = MarshalingUtil.MarshalToBackupDataInfo(data, itemSize);
                BackupDataItems = backupData;
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
                BackupDataItems = new ObservableCollection<BackupDataItem>();
            }
        }

        /// <summary>
        /// Returns BnRHelper's int unchanged. The category data itself is raised by
        /// OnFillBackupCategoryDataCompleted, which is reached through the restore-selection
        /// callback.
        /// </summary>
        public int FillBackupCategoryData(string folderPath)
        {
            return BnRHelper.FillBackupData(folderPath);
        }

        /// <summary>
        /// items and itemSize give the array and its length, and data is passed alongside to the
        /// same reader. On failure, listeners receive null rather than no call.
        /// </summary>
        public void OnFillBackupCategoryDataCompleted(IntPtr items, int itemSize, IntPtr data)
        {
            try
            {
                var backupData = MarshalingUtil.MarshalToBackupCategoryInfo(items, itemSize, data);
                OnFillBackupCategoryDataEvent?.Invoke(backupData);
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
                OnFillBackupCategoryDataEvent?.Invoke(null);
            }
        }

        /// <summary>
        /// Maps an engine item type to a display type and may set strResourceID. That ID is written
        /// only in some branches; otherwise the caller's value survives. dataType 2 is handled
        /// first and on its own: GlobalSettings becomes Configuration with the phone settings
        /// label, and Application keeps its type but gets the app list label. Any other type with
        /// dataType 2 is returned unchanged without reaching the later branches.
        /// </summary>
        public BnRTypes.ItemType ConvertBnRItemToUIItem(BnRTypes.ItemType itemType, int dataType, ref string strResourceID)
        {
            var resultID = itemType;
            if (dataType == 2)
            {
                if (itemType == BnRTypes.ItemType.GlobalSettings)
                {
                    resultID = ItemType.Configuration;
                    strResourceID = "MNU_PhoneSettingsAndPermissions";
                }
                else if(itemType == BnRTypes.ItemType.Application)
                {
                    strResourceID = "MNU_AppList";
                }
            }
            else if (itemType == BnRTypes.ItemType.Wallpaper ||
                    itemType == BnRTypes.ItemType.LockScreen)
            {
                // Wallpaper and LockScreen map to HomeScreen, and the resource ID is left alone.
                resultID = BnRTypes.ItemType.HomeScreen;
            }
            else if (resultID == BnRTypes.ItemType.Alarm ||
                    itemType == BnRTypes.ItemType.Worldclock)
            {
                resultID = BnRTypes.ItemType.Alarm;
            }
            else if (itemType >= BnRTypes.ItemType.Radio &&
                        itemType <= BnRTypes.ItemType.SVoiceSetting)
            {
                // Relies on enum order: every type whose value lies from Radio to SVoiceSetting
                // inclusive becomes Radio with the app settings label.
                resultID = BnRTypes.ItemType.Radio;
                strResourceID = "MNU_AppSettingsAndPermissions";
            }
            else if (itemType >= BnRTypes.ItemType.Accessibility ||
                    itemType == BnRTypes.ItemType.Configuration)
            {
                // Also by enum order, any type at or above Accessibility becomes Configuration.
                // Because this test comes before the Task, Calendar and watch checks, those
                // branches are reached only for types below Accessibility.
                resultID = ItemType.Configuration;
                strResourceID = "MNU_PhoneSettingsAndPermissions";
            }
            else if (itemType == BnRTypes.ItemType.Task
                || itemType == BnRTypes.ItemType.Calendar)
            {
                // Task and Calendar are grouped under SPlanner.
                resultID = BnRTypes.ItemType.SPlanner;
            }
            else if(itemType == BnRTypes.ItemType.GalaxyWatchCurrent ||
                    itemType == BnRTypes.ItemType.GalaxyWatchBackup)
            {
                // Watch data keeps its own type and only gets a label.
                strResourceID = "MNU_GalaxyWatchData";
            }
            else
            {
                // Every remaining type goes to CheckEndItemCase, which either keeps it or turns it
                // into END_ITEM.
                resultID = CheckEndItemCase(itemType);
            }

            return resultID;
        }

        /// <summary>
        /// Returns END_ITEM for the types in the switch or those matched by the range test, and the
        /// type unchanged otherwise. The range test runs only for types the switch left unchanged.
        /// </summary>
        private ItemType CheckEndItemCase(ItemType itemType)
        {
            var resultID = itemType;
            switch (itemType)
            {
                case BnRTypes.ItemType.ScheduleSetting:
                case BnRTypes.ItemType.Message_Restore:
                case BnRTypes.ItemType.MessageSetting:
                case BnRTypes.ItemType.MessageAppData:
                case BnRTypes.ItemType.SecureFolder_Restore:
                case BnRTypes.ItemType.MusicSetting:
                case BnRTypes.ItemType.MusicSettingCHN:
                case BnRTypes.ItemType.QuavilorVoiceRecord:
                case BnRTypes.ItemType.Playlist:
                case BnRTypes.ItemType.Lyrics:
                case BnRTypes.ItemType.ApkBlackList:
                case BnRTypes.ItemType.ApkDenyList:
                case BnRTypes.ItemType.HotSpotSetting:
                case BnRTypes.ItemType.BTList:
                    resultID = BnRTypes.ItemType.END_ITEM;
                    break;
            }
            if (resultID != BnRTypes.ItemType.END_ITEM)
            {
                // The ranges are inclusive and follow enum order: raw values 119 to 135, Music to
                // MusicSettingCHN, and KnoxDo to CallandSMSBlockingList, plus the single types
                // listed. For example, a type with value 120 returns END_ITEM, while one with
                // value 118 that matches nothing else comes back as is.
                if (((int)itemType >= 119 &&
                        (int)itemType <= 135) ||
                        (itemType >= BnRTypes.ItemType.Music && itemType <= BnRTypes.ItemType.MusicSettingCHN) ||
                        (itemType >= BnRTypes.ItemType.KnoxDo && itemType <= BnRTypes.ItemType.CallandSMSBlockingList) ||
                        itemType == BnRTypes.ItemType.SecureFolder_Restore ||
                        itemType == BnRTypes.ItemType.SReminder || itemType == BnRTypes.ItemType.SReminderDebugMode)
                {
                    resultID = BnRTypes.ItemType.END_ITEM;
                }
            }

            return resultID;
        }

        /// <summary>
        /// Returns nothing. The file info is raised by OnLoadManualFileInfoCompleted, which is
        /// reached through the restore-selection callback.
        /// </summary>
        public void LoadManualFileInfo(string filePath)
        {
            BnRHelper.LoadManualFileInfo(filePath);
        }

        /// <summary>
        /// A failure is only logged, and listeners get no call, not even with null.
        /// OnFillBackupCategoryDataCompleted and OnAddBackupHistoryInFolderCompleted, by contrast,
        /// raise null on failure.
        /// </summary>
        public void OnLoadManualFileInfoCompleted(IntPtr data)
        {
            try
            {
                var manualData = MarshalingUtil.MarshalToRestoreManualFileInfo(data);
                OnLoadManualFileInfoEvent?.Invoke(manualData);
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
            }
        }

        public void AddBackupHistoryInFolder(string filePath)
        {
            BnRHelper.AddBackupHistoryInFolder(filePath);
        }

        /// <summary>
        /// Raises the marshaled result, or null if reading it throws, so a listener gets exactly
        /// one call either way.
        /// </summary>
        public void OnAddBackupHistoryInFolderCompleted(IntPtr data)
        {
            try
            {
                var result = MarshalingUtil.MarshalToAddBackupHistoryResult(data);
                OnAddBackupHistoryInFolderEvent?.Invoke(result);
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
                OnAddBackupHistoryInFolderEvent?.Invoke(null);
            }
        }

        public void SetMapResourceTemp(StringStringKey[] mapResources, int countOfResources)
        {
            BnRHelper.SetMapResourceTemp(mapResources, countOfResources);
        }

        /// <summary>
        /// Registers OnRestoreSelectionCallback with BnRHelper, creating the delegate only once. In
        /// this class, the four completion handlers it dispatches to are called only from that
        /// callback.
        /// </summary>
        public void SetRestoreSelectionHandler()
        {
            if(OnRestoreSelectionCallBack == null)
            {
                OnRestoreSelectionCallBack = OnRestoreSelectionCallback;
                CallBacks.Add(OnRestoreSelectionCallBack);
            }
            BnRHelper.SetRestoreSelectionHandler(OnRestoreSelectionCallBack);
        }

        /// <summary>
        /// Dispatches on the type value. The fill case uses items and size as the array and passes
        /// data third. The history-list case uses items and size only, and the add-history and
        /// manual-file cases use data only. Unknown types are ignored.
        /// </summary>
        public void OnRestoreSelectionCallback(int type, IntPtr data, IntPtr items, int size)
        {
            switch ((RestoreSelectionType)type)
            {
                case RestoreSelectionType.FillSelectedBackupDataCompleted:
                    OnFillBackupCategoryDataCompleted(items, size, data);
                    break;
                case RestoreSelectionType.LoadBackupHistoryListCompleted:
                    OnLoadBackupDataListCompleted(items, size);
                    break;
                case RestoreSelectionType.AddBackupHistoryCompleted:
                    OnAddBackupHistoryInFolderCompleted(data);
                    break;
                case RestoreSelectionType.LoadManualFileInfoCompleted:
                    OnLoadManualFileInfoCompleted(data);
                    break;
            }
        }

        public int CheckWhatsApp(string folderPath)
        {
            return BnRHelper.CheckWhatsApp(folderPath);
        }

        public int GetAppleCountLockedMemo(string folderPath)
        {
            return BnRHelper.GetAppleCountLockedMemo(folderPath);
        }

        public int GetAppleCountVideoMemo(string folderPath)
        {
            return BnRHelper.GetAppleCountVideoMemo(folderPath);
        }

        public void HoldBnRService()
        {
            BnRHelper.HoldBnRService();
        }

        public void RestartBnRService()
        {
            BnRHelper.RestartBnRService();
        }

        /// <summary>
        /// Stores the flag only. BnRHelper is not told, so the mode matters only to code that reads
        /// GetFUSBnRMode.
        /// </summary>
        public void SetFUSBnRMode(bool bEnable)
        {
            _bFUSBnRMode = bEnable;
        }

        public bool GetFUSBnRMode()
        {
            return _bFUSBnRMode;
        }

        public void SkipSecureFolder()
        {
            BnRHelper.SkipSecureFolder();
        }

        public void SendPcBnRDone()
        {
            BnRHelper.SendPcBnRDone();
        }

        public void ResetEventAndContinue()
        {
            BnRHelper.ResetEventAndContinue();
        }

        public void LoadAllCategories()
        {
            if (OnBnRCategoryLoadedCallBack == null)
            {
                OnBnRCategoryLoadedCallBack = OnBnRCategoryDataLoaded;
                CallBacks.Add(OnBnRCategoryLoadedCallBack);
            }
            BnRHelper.LoadAllCategories(OnBnRCategoryLoadedCallBack);
        }

        public ObservableCollection<BackupDataItem> GetBackupDataHistory()
        {
            return BackupDataItems;
        }

        /// <summary>
        /// Removes entries from the local history only; nothing is sent to BnRHelper, which
        /// RemoveBackupDataItem does instead. Anything other than a List&lt;BackupInfo&gt;,
        /// including null, is ignored. For each BackupInfo, only the first item whose Path equals
        /// its BackupLocation is removed, so if two items share a path, one goes per entry.
        /// </summary>
        public void DeleteBackupFile(object listBackupInfo)
        {
            var backupFilePaths = listBackupInfo as List<BackupInfo>;
            if (backupFilePaths != null)
            {
                // With no history loaded, or an empty one, there is nothing to match and the loop
                // is skipped.
                if (BackupDataItems?.Count > 0)
                {
                    foreach (var backupFile in backupFilePaths)
                    {
                        var existItems = BackupDataItems.Where(x => x.Path == backupFile.BackupLocation);
                        if (existItems != null && existItems.Count() > 0)
                        {
                            this.BackupDataItems.Remove(existItems.FirstOrDefault());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the new folder to BnRHelper. BackupDataItems is not reloaded here.
        /// </summary>
        public void ChangeBackupFolderPath(string folderPath)
        {
            BnRHelper.ChangeBackupFolderPath(folderPath);
        }

        /// <summary>
        /// Joins the backup locations into one string with a semicolon after each, including the
        /// last. Locations A and B give "A;B;", and an empty list gives an empty string. A null
        /// list throws when the foreach starts.
        /// </summary>
        public void RemoveBackupDataItem(List<BackupInfo> items)
        {
            string listItemPath = string.Empty;
            foreach (var item in items)
            {
                listItemPath = $"{listItemPath}{item.BackupLocation};";
            }

            BnRHelper.RemoveBackupDataItem(listItemPath);
        }
    }
}
