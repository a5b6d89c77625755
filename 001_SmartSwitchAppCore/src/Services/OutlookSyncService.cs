/*
 * Connects the application's sync screens to the Outlook sync routines in OutlookSyncHelper.
 * Settings go out as SyncUIStatusWrapper structures built in unmanaged memory, and state comes
 * back through two registered callbacks that pass IntPtr arguments. OnOutlookSyncStatus and
 * OnPopupRequest read those arguments into managed models, update the cached status fields, and
 * raise the public Action/Func members for subscribers. InitOutlookSyncService must run before the
 * other helper calls, because it registers the callbacks; StopOutlookSyncService undoes it. Sync
 * progress can be paused through HoldOutlookSync, which blocks the progress callback on an
 * AutoResetEvent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.Services
{
    public class OutlookSyncService : IOutlookSyncService, IDependencyInjection
    {
        public Action<SyncServiceUIStatus> OnSyncSettingUpdateEvent { get; set; }
        public Action<SyncServiceUIStatus, bool> OnOutlookFolderReLoadedEvent { get; set; }
        public Action OnLastestSyncUpdatedEvent { get; set; }
        public Action<OutlookSyncProgressInfo> OnSyncProgressEvent { get; set; }
        public Action<List<OutlookSyncResult>> OnSyncCompleted { get; set; }
        /// <summary>
        /// The int each handler returns goes back to OutlookSyncHelper as the popup answer; 0 is
        /// returned when no handler is attached.
        /// </summary>
        public Func<SyncConflictData, int> OnDuplicationPopup { get; set; }
        public Func<OulookDataStoreType, string, int> OnMassDeletionPopup { get; set; }
        /// <summary>
        /// Used for the informational popup types only; the task it returns is not read, so those
        /// popups always answer 0.
        /// </summary>
        public Func<PopupRequestInfo, Task<int>> OnPopupRequestEvent { get; set; }
        public Action<int, string> OnGetOutlookFolderFailedEvent { get; set; }
        public Action OnSaveSettingEvent { get; set; }
        public Action OnPrevSaveSettingEvent { get; set; }
        public Action<ObservableCollection<OutlookFolderInfo>> OnGetOutlookFolderItemListEvent { get; set; }


        /// <summary>
        /// Keeps a reference to every delegate handed to OutlookSyncHelper so it stays reachable
        /// while the helper can still call it; a delegate the garbage collector has reclaimed
        /// cannot be called back.
        /// </summary>
        private readonly HashSet<Delegate> CallBacks = new HashSet<Delegate>();

        /// <summary>
        /// Null means the service is not initialised; InitOutlookSyncService checks this field to
        /// decide whether to register.
        /// </summary>
        private dynamic OnOutlookSyncStatusCallBack;
        private dynamic OnPopupRequestCallBack;
        private dynamic OnGetOutlookFolderItemListCallBack;

        /// <summary>
        /// Filled from the device name in each UpdateLastestSyncState report and cleared on stop.
        /// </summary>
        private string _connectedDeviceName = "";

        /// <summary>
        /// Cache read by GetLastestSyncStatus. It is replaced by helper reports, and sync times and
        /// enabled flags are patched locally after syncs, saves and history resets.
        /// </summary>
        private LastestSyncStatus _lastestSyncStatus = new LastestSyncStatus()
        {
            bContactEnabled = false,
            bCalendarEnabled = false,
            bTaskEnabled = false,
            connectedDeviceName = "",
            lastContactSyncTime = "",
            lastCalendarSyncTime = "",
            lastTaskSyncTime = ""
        };

        /// <summary>
        /// The settings the UI edits and the source for every wrapper built in StartOutlookSync and
        /// SaveSyncUISetting; helper reports of type UpdateSyncSettings overwrite its three items.
        /// </summary>
        private SyncServiceUIStatus _currentUIStatus = new SyncServiceUIStatus()
        {
            contactItemInfo = new SyncServiceItemInfo(),
            calendarItemInfo = new SyncServiceItemInfo(),
            taskItemInfo = new SyncServiceItemInfo()
        };

        private SyncItemType _currentSyncItemType = SyncItemType.Contact;

        /// <summary>
        /// Set when folder loading starts; any informational popup resets it to false.
        /// </summary>
        private bool _bOutlookLoaded = false;
        private bool _bIsSyncing = false;
        private bool _bHoldOutlookSync = false;
        /// <summary>
        /// Remembered from the last ReloadOutlookFolder call and passed along when the helper later
        /// reports OutlookFolderReLoaded.
        /// </summary>
        private bool _bIsRefreshOutlookFolder = false;

        /// <summary>
        /// Starts unsignalled; the progress callback waits on it while a hold is active.
        /// </summary>
        private AutoResetEvent _waitEvent = new AutoResetEvent(false);
        /// <summary>
        /// Mirrors bToDoSupport from the latest sync status report; true until the first report
        /// arrives.
        /// </summary>
        private bool _bTaskSupport = true;

        public void InitOutlookSyncService(SyncTextResource[] resources)
        {
            // Repeated calls do nothing until StopOutlookSyncService clears this field.
            if (OnOutlookSyncStatusCallBack == null)
            {
                OnOutlookSyncStatusCallBack = new OutlookSyncHelper.OnOutlookSyncStatus(OnOutlookSyncStatus);
                CallBacks.Add(OnOutlookSyncStatusCallBack);

                OnPopupRequestCallBack = new OutlookSyncHelper.OnPopupRequest(OnPopupRequest);
                CallBacks.Add(OnPopupRequestCallBack);

                // Both callbacks must be registered here before any other helper call can report
                // status or ask for a popup.
                OutlookSyncHelper.InitOutlookSupporter(OnOutlookSyncStatusCallBack, OnPopupRequestCallBack, resources, resources.Length);

                //---------------------------------------------------
                //pass ARM Architecture check information
                string env = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
                // Only the first three characters are checked, upper-cased. An identifier
                // beginning "ARMv8" gives "ARM" and true, while one beginning "Intel64" gives
                // "INT" and false. A value of three characters or fewer counts as not ARM.
                bool bARM = env.Length > 3 ? (env.Substring(0, 3).ToUpper().Contains("ARM")) : false;
                Logger.Instance.LogMessage($"Processor ID :{env}");

                OutlookSyncHelper.SetArmArchitecture(bARM);
            }
        }

        public void StopOutlookSyncService()
        {
            _connectedDeviceName = "";

            // The helper is stopped before the delegates are released, so it is no longer holding
            // them when they leave CallBacks.
            OutlookSyncHelper.StopOutlookSupporter();

            CallBacks.Remove(OnOutlookSyncStatusCallBack);
            CallBacks.Remove(OnPopupRequestCallBack);

            OnOutlookSyncStatusCallBack = null;
            OnPopupRequestCallBack = null;
            // Resets the cached settings, so settings made before the stop are not kept after a
            // new start.
            _currentUIStatus = new SyncServiceUIStatus()
            {
                contactItemInfo = new SyncServiceItemInfo(),
                calendarItemInfo = new SyncServiceItemInfo(),
                taskItemInfo = new SyncServiceItemInfo()
            };
        }

        public async Task InitOutlookFolders()
        {
            await Task.Run(()=>
            {
                // The flag is set before the folder load actually runs, on a thread-pool thread; a
                // failure reported through OnPopupRequest clears it again.
                _bOutlookLoaded = true;
                OutlookSyncHelper.InitOutlookFolders();
            });
        }

        public bool IsSyncing() => _bIsSyncing;

        public void ResetSyncing() => _bIsSyncing = false;

        public void OnOutlookSyncStatus(OutlookSyncStatus status, IntPtr arg, IntPtr arg2)
        {
            // Dispatches each status report from the helper. Status values not listed are ignored.
            switch (status)
            {
                case OutlookSyncStatus.UpdateLastestSyncState:
                    UpdateLastestSyncState(arg);
                    break;
                case OutlookSyncStatus.UpdateSyncSettings:
                    UpdateSyncSettings(arg);
                    break;
                case OutlookSyncStatus.OutlookFolderReLoaded:
                    OutlookFolderReLoaded(arg);
                    break;
                case OutlookSyncStatus.SyncProgress:
                    UpdateSyncProgress(arg);
                    break;
                case OutlookSyncStatus.SyncEnd:
                    SyncEnd(arg, arg2);
                    break;
                case OutlookSyncStatus.DeviceConnectionState:
                    Marshal.PtrToStructure<bool>(arg);
                    break;
            }
        }

        private void UpdateLastestSyncState(IntPtr arg)
        {
            // Replaces the whole cached status, including sync times that were patched locally
            // after earlier syncs.
            var lastestSyncStatus = Marshal.PtrToStructure<LastestSyncStatus>(arg);
            _lastestSyncStatus = lastestSyncStatus;
            _connectedDeviceName = lastestSyncStatus.connectedDeviceName;

            _bTaskSupport = lastestSyncStatus.bToDoSupport;
            // When the device reports no task support, task sync is forced off in the cache
            // regardless of what the report said.
            if (!_bTaskSupport)
            {
                _lastestSyncStatus.bTaskEnabled = false;
            }

            OnLastestSyncUpdatedEvent?.Invoke();
        }

        private void UpdateSyncSettings(IntPtr arg)
        {
            var wrapperUISettings = Marshal.PtrToStructure<SyncUIStatusWrapper>(arg);

            // Writes straight into the cached _currentUIStatus, so anything a subscriber reads
            // afterwards through GetCurrentUIStatus reflects the helper's settings.
            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.contactStatus, ref _currentUIStatus.contactItemInfo);
            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.calendarStatus, ref _currentUIStatus.calendarItemInfo);
            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.taskStatus, ref _currentUIStatus.taskItemInfo);

            OnSyncSettingUpdateEvent?.Invoke(_currentUIStatus);
        }

        private void OutlookFolderReLoaded(IntPtr arg)
        {

            var wrapperUISettings = Marshal.PtrToStructure<SyncUIStatusWrapper>(arg);


            // Unlike UpdateSyncSettings, the reloaded folders go into a new status object that
            // only subscribers receive; _currentUIStatus is not changed.
            var UIStatus = new SyncServiceUIStatus()
            {
                contactItemInfo = new SyncServiceItemInfo(),
                calendarItemInfo = new SyncServiceItemInfo(),
                taskItemInfo = new SyncServiceItemInfo()
            };


            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.contactStatus, ref UIStatus.contactItemInfo);
            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.calendarStatus, ref UIStatus.calendarItemInfo);
            ConvertSyncUIStatusWrapperToSyncUIStatus(ref wrapperUISettings.taskStatus, ref UIStatus.taskItemInfo);

            OnOutlookFolderReLoadedEvent?.Invoke(UIStatus, _bIsRefreshOutlookFolder);
        }

        private void UpdateSyncProgress(IntPtr arg)
        {
            var syncProgress = Marshal.PtrToStructure<OutlookSyncProgressInfo>(arg);

            // Each progress report marks a sync as running; SyncEnd and some popup types clear the
            // flag again.
            _bIsSyncing = true;

            if (_bHoldOutlookSync)
            {
                // While a hold is active, this blocks the helper's progress callback thread until
                // HoldOutlookSync(false) releases it.
                SetHoldEvent();
            }

            OnSyncProgressEvent?.Invoke(syncProgress);
        }

        private void SyncEnd(IntPtr arg, IntPtr arg2)
        {
            // arg2 points to the number of results, and arg points to that many OutlookSyncResult
            // structures packed back to back.
            var syncResult = Marshal.PtrToStructure<int>(arg2);

            var size = Marshal.SizeOf<OutlookSyncResult>();

            List<OutlookSyncResult> results = new List<OutlookSyncResult>();

            for (int i = 0; i < syncResult; i++)
            {
                // The i-th result sits at arg + i * size. With a struct size of 40 bytes, for
                // example, the third result is read at offset 80.
                var wrapperResult = Marshal.PtrToStructure<OutlookSyncResult>(IntPtr.Add(arg, i * size));
                var result = new OutlookSyncResult()
                {
                    storeType = wrapperResult.storeType,
                    syncError = wrapperResult.syncError,
                    completeTime = wrapperResult.completeTime
                };

                // Only results without an error update the cached sync times. syncHistoryTime ends
                // up with the completion time of the last successful result in array order.
                if (wrapperResult.syncError == 0)
                {
                    switch ((OulookDataStoreType)wrapperResult.storeType)
                    {
                        case OulookDataStoreType.DS_OLCONTACT:
                            _lastestSyncStatus.lastContactSyncTime = wrapperResult.completeTime;
                            break;
                        case OulookDataStoreType.DS_OLCALENDAR:
                            _lastestSyncStatus.lastCalendarSyncTime = wrapperResult.completeTime;
                            break;
                        case OulookDataStoreType.DS_OLTASK:
                            _lastestSyncStatus.lastTaskSyncTime = wrapperResult.completeTime;
                            break;
                    }
                    _lastestSyncStatus.syncHistoryTime = wrapperResult.completeTime;
                }

                results.Add(result);
            }
            // Cleared only after every result has been read, just before subscribers are told.
            _bIsSyncing = false;

            OnSyncCompleted?.Invoke(results);
        }

        public bool IsOutlookLoaded() => _bOutlookLoaded;

        public int OnPopupRequest(OutlookSyncPopupType type, IntPtr arg1, IntPtr arg2)
        {
            int nRet = 0;
            // Dispatches each popup request from the helper and returns the subscriber's answer as
            // an int. Types not listed return 0.
            switch (type)
            {
                case OutlookSyncPopupType.OutlookNotInstalled:
                case OutlookSyncPopupType.DisconnectedWhenSyncing:
                case OutlookSyncPopupType.DeviceRestoreState:
                case OutlookSyncPopupType.OutlookFolderLoadFailed:
                case OutlookSyncPopupType.UndefinedError:
                case OutlookSyncPopupType.SelectionFolderGuide:
                    {
                        PopupRequestInfo popupInfo = new PopupRequestInfo();

                        popupInfo.popupType = type;

                        // arg1 is optional for these types, so intParam keeps its default when no
                        // pointer is supplied.
                        if(arg1 != IntPtr.Zero)
                        {
                            popupInfo.intParam = Marshal.PtrToStructure<int>(arg1);
                        }

                        OnPopupRequestEvent?.Invoke(popupInfo);

                        // Every informational popup ends the current session state: Outlook counts
                        // as not loaded and no sync as running.
                        _bOutlookLoaded = false;
                        _bIsSyncing = false;
                    }
                    break;
                case OutlookSyncPopupType.SyncDuplication:
                    {
                        var conflictData = Marshal.PtrToStructure<SyncConflictDataWrapper>(arg1);
                        var proc = new SyncConflictData();

                        ConvertSyncConflictDataWrapperToSyncConflictData(ref conflictData, ref proc);

                        // The conflict is copied into managed lists before the handler runs, so
                        // the handler never touches the helper's memory.
                        nRet = OnDuplicationPopup?.Invoke(proc) ?? 0;
                    }
                    break;

                case OutlookSyncPopupType.SyncMassDeletion:
                    {
                        var massDeletionData = Marshal.PtrToStructure<SyncMassDeletionWrapper>(arg1);

                        nRet = OnMassDeletionPopup?.Invoke((OulookDataStoreType)massDeletionData.type, massDeletionData.strProvider) ?? 0;
                    }
                    break;
                case OutlookSyncPopupType.GetOutlookFolderFail:
                    {
                        var getOutlookFolderFail = Marshal.PtrToStructure<OutlookFolderFailWrapper>(arg1);

                        OnGetOutlookFolderFailedEvent?.Invoke((int)getOutlookFolderFail.errorCode,getOutlookFolderFail.errMessage);
                        // _bOutlookLoaded is left as it is in this case, unlike the informational
                        // popups above.
                        _bIsSyncing = false;
                    }
                    break;
            }

            return nRet;
        }

        public void UpdateSyncDeviceInfo()
        {
            OutlookSyncHelper.UpdateSyncDeviceInfo();
        }

        public string GetConnectedDeviceName() => _connectedDeviceName;

        public LastestSyncStatus GetLastestSyncStatus() => _lastestSyncStatus;

        public SyncServiceUIStatus GetCurrentUIStatus() => _currentUIStatus;

        public void SetCurrentSyncItemType(SyncItemType type) => _currentSyncItemType = type;

        public SyncItemType GetCurrentSyncItemType() => _currentSyncItemType;

        public void GetOutlookFolderItemList(SyncItemType type)
        {
            // The completion delegate is created once and reused for every request; CallBacks
            // keeps it reachable.
            if (OnGetOutlookFolderItemListCallBack == null)
            {
                OnGetOutlookFolderItemListCallBack = new OutlookSyncHelper.OnGetOutlookFolderItemList(OnGetOutlookFolderItemListComplete);
                CallBacks.Add(OnGetOutlookFolderItemListCallBack);
            }
            OutlookSyncHelper.GetOutlookFolderItemList((int)type, OnGetOutlookFolderItemListCallBack);
        }

        /// <summary>
        /// Completion callback for GetOutlookFolderItemList. data holds itemSize folder entries
        /// that MarshalingUtil converts; conversion errors are logged and no event is raised.
        /// </summary>
        public void OnGetOutlookFolderItemListComplete(IntPtr data, int itemSize)
        {
            try
            {
                var result = MarshalingUtil.MarshalToSyncFolderInfo(data, itemSize);                
                OnGetOutlookFolderItemListEvent?.Invoke(result);

                
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Copies one item's unmanaged settings into info. Flags and direction are copied directly,
        /// the target folder is read from its pointer, and both folder arrays are rebuilt from
        /// their counts.
        /// </summary>
        private void ConvertSyncUIStatusWrapperToSyncUIStatus(ref SyncItemWrapper wrapper, ref SyncServiceItemInfo info)
        {
            info._bEnabled = wrapper.bEnabled;
            info._bAllChecked = wrapper.bAllChecked;
            // A null target pointer becomes an empty folder with blank name and path and zero
            // items, so readers need not check for null.
            if (wrapper.targetFolder != IntPtr.Zero)
            {
                info._targetFolder = Marshal.PtrToStructure<OutlookFolderInfo>(wrapper.targetFolder);
            }
            else
            {
                info._targetFolder = new OutlookFolderInfo()
                {
                    strFolderName = "",
                    strFolderPath = "",
                    numOfPIMsItem = 0
                };
            }
            info._syncDirection = wrapper.syncDirection;

            //get available folder list
            if (wrapper.nOutlookFolders > 0)
            {
                var availableList = new ObservableCollection<OutlookFolderInfo>();
                var nFolderCnt = wrapper.nOutlookFolders;
                var folderSize = Marshal.SizeOf<OutlookFolderInfo>();
                for (int j = 0; j < nFolderCnt; j++)
                {
                    var folder = Marshal.PtrToStructure<OutlookFolderInfo>(IntPtr.Add(wrapper.arrOutlookFolders, j * folderSize));
                    availableList.Add(folder);
                }

                info._arrOutlookFolders = availableList;
            }
            else
            {
                info._arrOutlookFolders.Clear();
            }

            //get selected folder list
            if (wrapper.nSelectedFolders > 0)
            {
                var selectedItemList = new ObservableCollection<OutlookFolderInfo>();
                var nCntSelectedFolder = wrapper.nSelectedFolders;
                var selectedItemSize = Marshal.SizeOf<OutlookFolderInfo>();

                for (int j = 0; j < nCntSelectedFolder; j++)
                {
                    var folder = Marshal.PtrToStructure<OutlookFolderInfo>(IntPtr.Add(wrapper.arrSelectedFolders, j * selectedItemSize));
                    selectedItemList.Add(folder);
                }

                info._arrSelectedFolders = selectedItemList;
            }
            else
            {
                info._arrSelectedFolders.Clear();
            }
        }

        /// <summary>
        /// Sends a folder reload request for one item type. Only that type carries the caller's
        /// status; the other two are sent as disabled with nothing checked. The result comes back
        /// later as an OutlookFolderReLoaded status.
        /// </summary>
        public void ReloadOutlookFolder(SyncItemType type, SyncServiceItemInfo status, bool isRefresh)
        {
            _bIsRefreshOutlookFolder = isRefresh;
            //fill SyncUIStatusWrapper
            SyncUIStatusWrapper UIStatus = new();

            var contactStatus = new SyncServiceItemInfo()
            {
                _bEnabled = false,
                _bAllChecked = false
            };

            var calendarStatus = new SyncServiceItemInfo()
            {
                _bEnabled = false,
                _bAllChecked = false
            };

            var taskStatus = new SyncServiceItemInfo()
            {
                _bEnabled = false,
                _bAllChecked = false
            };

            switch (type)
            {
                case SyncItemType.Contact:
                    contactStatus = status;
                    break;
                case SyncItemType.Calendar:
                    calendarStatus = status;
                    break;
                case SyncItemType.Task:
                    taskStatus = status;
                    break;
                default:
                    break;
            }

            FillWrapperItemStatus(ref UIStatus.contactStatus, SyncItemType.Contact, contactStatus);
            FillWrapperItemStatus(ref UIStatus.calendarStatus, SyncItemType.Calendar, calendarStatus);
            FillWrapperItemStatus(ref UIStatus.taskStatus, SyncItemType.Task, taskStatus);

            OutlookSyncHelper.ReloadOutlookFolders(UIStatus);
        }

        public void StartOutlookSync()
        {
            //fill SyncUIStatusWrapper
            SyncUIStatusWrapper UIStatus = new();
            // The wrapper is always built from _currentUIStatus, so any UI edits must be pushed in
            // with UpdateSyncUISetting before this call.
            CreateAllSyncUIStatusWrapper(ref UIStatus);
            OutlookSyncHelper.StartOutlookSync(UIStatus);
        }

        public void CancelOutlookSync()
        {
            OutlookSyncHelper.CancelOutlookSync();
        }

        public void CompleteOutlookSync()
        {
            OutlookSyncHelper.CompleteOutlookSync();
        }

        /// <summary>
        /// Both events fire before serialisation, so any changes their handlers make to
        /// _currentUIStatus are included in what gets saved.
        /// </summary>
        public void SaveUISettings()
        {
            OnPrevSaveSettingEvent?.Invoke();
            OnSaveSettingEvent?.Invoke();
            SaveSyncUISetting(_currentUIStatus);
        }

        public void SaveSyncUISetting(SyncServiceUIStatus status)
        {
            //fill SyncUIStatusWrapper
            SyncUIStatusWrapper UIStatus = new();
            // The wrapper is built from _currentUIStatus, not from status; the status argument
            // only supplies the enabled flags cached further down.
            CreateAllSyncUIStatusWrapper(ref UIStatus);

            OutlookSyncHelper.SaveSyncUISetting(UIStatus);

            // FillWrapperItemStatus allocated each of these nine blocks with AllocHGlobal, so they
            // are released here after the helper call returns.
            Marshal.FreeHGlobal(UIStatus.contactStatus.arrOutlookFolders);
            Marshal.FreeHGlobal(UIStatus.contactStatus.arrSelectedFolders);
            Marshal.FreeHGlobal(UIStatus.contactStatus.targetFolder);

            Marshal.FreeHGlobal(UIStatus.calendarStatus.arrOutlookFolders);
            Marshal.FreeHGlobal(UIStatus.calendarStatus.arrSelectedFolders);
            Marshal.FreeHGlobal(UIStatus.calendarStatus.targetFolder);

            Marshal.FreeHGlobal(UIStatus.taskStatus.arrOutlookFolders);
            Marshal.FreeHGlobal(UIStatus.taskStatus.arrSelectedFolders);
            Marshal.FreeHGlobal(UIStatus.taskStatus.targetFolder);

            // Keeps the cached enabled flags in step with what was just saved, without waiting for
            // the next helper report.
            _lastestSyncStatus.bContactEnabled = status.contactItemInfo._bEnabled;
            _lastestSyncStatus.bCalendarEnabled = status.calendarItemInfo._bEnabled;
            _lastestSyncStatus.bTaskEnabled = status.taskItemInfo._bEnabled;
        }

        private void CreateAllSyncUIStatusWrapper(ref SyncUIStatusWrapper wrapper)
        {
            FillWrapperItemStatus(ref wrapper.contactStatus, SyncItemType.Contact, _currentUIStatus.contactItemInfo);
            FillWrapperItemStatus(ref wrapper.calendarStatus, SyncItemType.Calendar, _currentUIStatus.calendarItemInfo);
            FillWrapperItemStatus(ref wrapper.taskStatus, SyncItemType.Task, _currentUIStatus.taskItemInfo);
        }

        /// <summary>
        /// Builds an unmanaged copy of one item's settings. The two folder arrays and the target
        /// folder each get their own AllocHGlobal block, which the caller must free. The counts are
        /// taken from the managed collections.
        /// </summary>
        private void FillWrapperItemStatus(ref SyncItemWrapper wrpperStatus, SyncItemType type, SyncServiceItemInfo status)
        {
            wrpperStatus.arrOutlookFolders = ConvertOutlookFolderInfoObservableCollectionToIntPtr(status._arrOutlookFolders);
            wrpperStatus.nOutlookFolders = status._arrOutlookFolders.Count;

            wrpperStatus.arrSelectedFolders = ConvertOutlookFolderInfoObservableCollectionToIntPtr(status._arrSelectedFolders);
            wrpperStatus.nSelectedFolders = status._arrSelectedFolders.Count;

            wrpperStatus.syncDirection = status._syncDirection;
            wrpperStatus.bEnabled = status._bEnabled;
            wrpperStatus.bAllChecked = status._bAllChecked;
            wrpperStatus.targetFolder = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(OutlookFolderInfo)));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure whose contents would need freeing.
            Marshal.StructureToPtr(status._targetFolder, wrpperStatus.targetFolder, false);
        }

        /// <summary>
        /// Packs the folders into one AllocHGlobal block, one after another, and returns it for the
        /// caller to free. With three folders and a struct size of 100 bytes, the block is 300
        /// bytes and holds entries at offsets 0, 100 and 200. If the size calculation overflows,
        /// the error is logged and IntPtr.Zero is returned.
        /// </summary>
        private IntPtr ConvertOutlookFolderInfoObservableCollectionToIntPtr(ObservableCollection<OutlookFolderInfo> collection)
        {
            try
            {
                var marshaledArray = collection.ToArray();

                int structSize = Marshal.SizeOf(typeof(OutlookFolderInfo));
                int totalSize = structSize;

                // checked makes an oversized count throw OverflowException, which the catch below
                // turns into IntPtr.Zero.
                totalSize = checked(totalSize * marshaledArray.Length);
                IntPtr marshaledPtr = Marshal.AllocHGlobal(totalSize);

                for (int i = 0; i < marshaledArray.Length; ++i) {
                    IntPtr curPtr = marshaledPtr;
                    var offset = checked(i * structSize);
                    if (offset >= totalSize)
                        return IntPtr.Zero;

                    curPtr = checked(curPtr + offset);
                    Marshal.StructureToPtr(marshaledArray[i], curPtr, false);
                }

                return marshaledPtr;
            }
            catch (OverflowException overflowException)
            {
                Logger.Instance.WriteErrorLog(overflowException);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Copies a duplication conflict into managed form. Each of the three string arrays is read
        /// only when its count is positive, and a null string becomes "". A list whose count is
        /// zero keeps whatever value info already had.
        /// </summary>
        private void ConvertSyncConflictDataWrapperToSyncConflictData(ref SyncConflictDataWrapper wrapper, ref SyncConflictData info)
        {
            info.deviceName = wrapper.deviceName;
            info.type = (OulookDataStoreType)wrapper.type;
            info.bPCtoDeviceOnewaySync = wrapper.bPCtoDeviceOnewaySync;

            if (wrapper.fields.numOfFields > 0)
            {
                var fieldCnt = wrapper.fields.numOfFields;
                var itemSize = Marshal.SizeOf<BasicString>();

                var Fields = new List<string>();

                for (var j = 0; j < fieldCnt; j++)
                {
                    // Field strings are packed as BasicString structures; entry j is read at
                    // arrStrField + j * itemSize.
                    var conflictData = Marshal.PtrToStructure<BasicString>(IntPtr.Add(wrapper.fields.arrStrField, j * itemSize));
                    Fields.Add(conflictData.Data ?? "");
                }

                info.arrFields = Fields;
            }

            if (wrapper.sourceData.numOfFields > 0)
            {
                var fieldCnt = wrapper.sourceData.numOfFields;
                var itemSize = Marshal.SizeOf<BasicString>();

                var fields = new List<string>();

                for (var j = 0; j < fieldCnt; j++)
                {
                    var conflictData = Marshal.PtrToStructure<BasicString>(IntPtr.Add(wrapper.sourceData.arrStrField, j * itemSize));
                    fields.Add(conflictData.Data ?? "");
                }

                info.arrSourceData = fields;
            }

            if (wrapper.targetData.numOfFields > 0)
            {
                var fieldCnt = wrapper.targetData.numOfFields;
                var itemSize = Marshal.SizeOf<BasicString>();

                var fields = new List<string>();

                for (var j = 0; j < fieldCnt; j++)
                {
                    var conflictData = Marshal.PtrToStructure<BasicString>(IntPtr.Add(wrapper.targetData.arrStrField, j * itemSize));
                    fields.Add(conflictData.Data ?? "");
                }

                info.arrTargetData = fields;
            }
        }

        /// <summary>
        /// Replaces one item's settings in the cache. This affects later starts and saves only;
        /// nothing is sent to the helper here. Unknown types are ignored.
        /// </summary>
        public void UpdateSyncUISetting(SyncItemType type, SyncServiceItemInfo info)
        {
            switch (type)
            {
                case SyncItemType.Contact:
                    _currentUIStatus.contactItemInfo = info;
                    break;
                case SyncItemType.Calendar:
                    _currentUIStatus.calendarItemInfo = info;
                    break;
                case SyncItemType.Task:
                    _currentUIStatus.taskItemInfo = info;
                    break;
            }
        }

        public void SaveCurrentSyncUISetting()
        {
            SaveSyncUISetting(_currentUIStatus);
        }

        /// <summary>
        /// filter is scanned for the substrings "Contact;", "Calendar;" and "Task;". For example,
        /// "Contact;Task;" clears the contact and task times and keeps the calendar time. The whole
        /// filter is then passed on to the helper unchanged.
        /// </summary>
        public void ResetSyncHistory(string filter)
        {
            if (filter.IndexOf("Contact;") >= 0)
            {
                _lastestSyncStatus.lastContactSyncTime = "";
            }
            if (filter.IndexOf("Calendar;") >= 0)
            {
                _lastestSyncStatus.lastCalendarSyncTime = "";
            }
            if (filter.IndexOf("Task;") >= 0)
            {
                _lastestSyncStatus.lastTaskSyncTime = "";
            }

            OutlookSyncHelper.ResetSyncHistory(filter);

            // Recomputed after clearing, so the overall history time matches whichever times
            // remain.
            UpateLastestSyncDate();
        }

        /// <summary>
        /// Sets syncHistoryTime to the latest of the three per-item times that parse as dates.
        /// Empty or unparseable times are skipped, and if none parse the field becomes "".
        /// Subscribers are notified in every case.
        /// </summary>
        private void UpateLastestSyncDate()
        {
            DateTime lastestTime = DateTime.MinValue;
            DateTime time;
            if (_lastestSyncStatus.lastContactSyncTime.Length > 0 && DateTime.TryParse(_lastestSyncStatus.lastContactSyncTime, out time))
            {
                lastestTime = time;
            }
            if (_lastestSyncStatus.lastCalendarSyncTime.Length > 0 && DateTime.TryParse(_lastestSyncStatus.lastCalendarSyncTime, out time))
            {
                if (time > lastestTime)
                {
                    lastestTime = time;
                }
            }
            if (_lastestSyncStatus.lastTaskSyncTime.Length > 0 && DateTime.TryParse(_lastestSyncStatus.lastTaskSyncTime, out time))
            {
                if (time > lastestTime)
                {
                    lastestTime = time;
                }
            }

            // DateTime.MinValue is the start value, so it means no time parsed.
            if (lastestTime > DateTime.MinValue)
            {
                _lastestSyncStatus.syncHistoryTime = lastestTime.ToString();
            }
            else
            {
                _lastestSyncStatus.syncHistoryTime = "";
            }

            OnLastestSyncUpdatedEvent?.Invoke();
        }

        public void HoldOutlookSync(bool bHold)
        {
            // The flag changes before the event is signalled, so a progress callback released by
            // the signal does not block again on the same hold.
            _bHoldOutlookSync = bHold;
            if (!bHold)
            {
                SetHoldEvent();
            }
        }

        /// <summary>
        /// Blocks the calling thread while a hold is active; otherwise it signals the event.
        /// AutoResetEvent releases one waiter per Set. If nothing is waiting, the event stays
        /// signalled and the next WaitOne passes straight through.
        /// </summary>
        private void SetHoldEvent()
        {
            if (_bHoldOutlookSync)
            {
                _waitEvent.WaitOne();
            }
            else
            {
                _waitEvent.Set();
            }
        }

        /// <summary>
        /// Reflects bToDoSupport from the latest status report; it stays true until a report says
        /// otherwise.
        /// </summary>
        public bool IsSupportTask()
        {
            return _bTaskSupport;
        }
    }
}
