/*
 * Connects the UI layer to the FUS manager singleton by turning UI calls into manager calls and
 * manager callbacks into the public Action events. InitFUSService must run first: on a thread-pool
 * task it initialises the manager, registers OnFUSHandler as the callback, marks the service
 * available and raises OnFUSModuleLoadedEvent. A device check runs ResetFUSService, then the
 * manager's update check, then GetFUSCheckDeviceVersionInfo, which settles an error code and maps
 * it through HandleFUSErrorcodes to a cached status. fusUpdateInfo and fusUpdateStatus hold the
 * result of the latest check, which StartFUSUpdate, GetDeviceUpdateAvailable and
 * OnDeviceInfoStatusEvent subscribers read back.
 */
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.FUS.FUSIPCServer;
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Models.FUS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace SmartSwitchApp.Core.Services
{
    [SupportedOSPlatform("windows")]
    internal class FUSService : IFUSService, IDependencyInjection
    {
        #region ---------- Constructor ----------
        public FUSService()
        {
            // Holds a reference to each callback handed to the manager for as long as this service
            // lives.
            CallBacks = new HashSet<Delegate>();
        }
		#endregion
		
		
        #region ---------- Public Property ----------
        /// <summary>
        /// Observable UI
        /// </summary>
        public Action<BOTTOM_UI_STATUS, string>? OnFUSDeviceUpdateInfoEvent { get; set; }
        /// <summary>
        /// Raised once per device check, after the error code has been mapped, with the cached info
        /// and status.
        /// </summary>
        public Action<FUS_UPDATE_INFO, FUS_Staus>? OnDeviceInfoStatusEvent { get; set; }
        public Action<FUSTypesForUI>? OnFUSRequestForUIEvent { get; set; }
        /// <summary>
        /// Raised from the thread-pool task in InitFUSService, so subscribers run off the calling
        /// thread.
        /// </summary>
        public Action? OnFUSModuleLoadedEvent { get; set; }
        public Action<bool>? OnFUSRequestMainDimmedEvent { get; set; }
        public Action<FUSTypesForUI, int, string>? OnPopupRequestEvent { get; set; }
        #endregion

        #region ---------- Private Instance Field ----------
        /// <summary>
        /// Filled only by InitFUSService and never cleared.
        /// </summary>
        private readonly HashSet<Delegate> CallBacks;
        /// <summary>
        /// Stays null until the manager initialises, and that null is the guard InitFUSService
        /// tests before starting.
        /// </summary>
        private dynamic OnFUSCallback = null!;
        /// <summary>
        /// Result of the latest device check; it is replaced by the manager's info or has only its
        /// error code overwritten.
        /// </summary>
        private FUS_UPDATE_INFO fusUpdateInfo = new FUS_UPDATE_INFO();
        /// <summary>
        /// Not reset between checks, so a result code with no case in HandleFUSErrorcodes leaves
        /// the previous status in place.
        /// </summary>
        private FUS_Staus fusUpdateStatus;        
        /// <summary>
        /// Only InitFUSService sets this; it stays false until the manager reports a successful
        /// init.
        /// </summary>
        private bool bIsFUSSericeEnable = false;
        private ObservableCollection<PredownloadUIInfo> predownloadUIInfos = new();
        #endregion


        #region ---------- Public Method ----------
        /// <summary>
        /// FUS service init function.
        /// </summary>
        public void InitFUSService()
        {
            // Once a callback is registered, further calls do nothing; after a failed init it
            // stays null, so calling again retries.
            if (OnFUSCallback == null!)
            {
                _ = Task.Run(async () =>
                {
                    if (FUSManager.Instance.InitFUSManager())
                    {
                        OnFUSCallback = new FUSUICallBack(OnFUSHandler);
                        this.CallBacks.Add(OnFUSCallback);
                        FUSManager.Instance.RegisterFUSCallback(OnFUSCallback);
                        bIsFUSSericeEnable = true;

                        // Waits briefly after registration before telling subscribers the module
                        // is loaded.
                        await Task.Delay(100);

                        OnFUSModuleLoadedEvent?.Invoke();
                    }
                    else
                    {
                        // error
                        bIsFUSSericeEnable = false;
                    }
                }); 
            }
        }        
       
        public void StopFUSService()
        {
            FUSManager.Instance.StopFUSManager();
        }

        public bool IsFUSServiceAvailable()
        {
            return bIsFUSSericeEnable;
        }

        public bool IsPreDownloadTestMode()
        {
            return FUSPipeService.GetPredownloadTestModeStatus_Exported();
        }

        public void OnDeviceJobArgs(DeviceJobArgs args)
        {
            FUSManager.Instance.OnDeviceJobEvent(args);
        }
      
        /// <summary>
        /// Receives manager notifications and casts arg according to type; an arg of another type
        /// makes the cast throw.
        /// </summary>
        public void OnFUSHandler(FUSTypesForUI type, object arg)
        {
            // Types in this list are dropped without raising any event.
            if (NoHandledFUSTypes(type))
            {
                return;
            }

            switch (type)
            {
                case FUSTypesForUI.UM_MAINWINDOW_ACTIVE:
                    // Unboxes a bool, which is passed through as the dimming flag.
                    bool status = (bool)arg;
                    OnFUSRequestMainDimmedEvent?.Invoke(status);
                    break;

                case FUSTypesForUI.UM_BACKUP_FOR_DEVICE_INIT:
                    OnFUSRequestForUIEvent?.Invoke(FUSTypesForUI.UM_BACKUP_FOR_DEVICE_INIT);
                    break;

                case FUSTypesForUI.FUS_OTHER_TASK_NOTICE:
                    int workingJobType = (int)arg;
                    // Pairs the job type from arg with the display model name the manager
                    // currently holds.
                    OnPopupRequestEvent?.Invoke(FUSTypesForUI.FUS_OTHER_TASK_NOTICE, workingJobType, FUSManager.Instance.m_fInfo.m_strDisplayModelName);
                    break;
                case FUSTypesForUI.FUS_OBEXTEST_RESPONSE:
                    string responseMessage = (string)arg;
                    OnPopupRequestEvent?.Invoke(FUSTypesForUI.FUS_OBEXTEST_RESPONSE, 0, responseMessage);
                    break;

                case FUSTypesForUI.FUS_REQUEST_TO_CLOSE_MAINWINDOW:
                    // With no UI subscriber to close the window, the process exits at once with
                    // code 0.
                    if (OnFUSRequestForUIEvent == null)
                    {
                        Environment.Exit(0);
                        return;
                    }
                    OnFUSRequestForUIEvent?.Invoke(FUSTypesForUI.FUS_REQUEST_TO_CLOSE_MAINWINDOW);
                    break;
            }
            return;
        }

        /// <summary>
        /// Returns true for types this service leaves to other handlers; every other type falls
        /// through to the switch in OnFUSHandler.
        /// </summary>
        private bool NoHandledFUSTypes(FUSTypesForUI type)
        {
            return type == FUSTypesForUI.FUS_AGNETUPDATE_NOTI_POPUP ||
                   type == FUSTypesForUI.FUS_ShowWorkingJobMessageBox ||
                   type == FUSTypesForUI.FUS_BUTTON_FROM_MAIN ||
                   type == FUSTypesForUI.FUS_UPGRADE_NOTI_POPUP ||
                   type == FUSTypesForUI.FUS_RECOVERY_NOTI_POPUP ||
                   type == FUSTypesForUI.FUS_INSTALL_USB_DRIVER ||
                   type == FUSTypesForUI.SID_TOOLS_EMERGENCY_FIRMWARE_RECOVERY ||
                   type == FUSTypesForUI.SID_TOOLS_FIRMWARE_UPGRADE ||
                   type == FUSTypesForUI.SID_TITLE_BTN_PRIVACY_NOTICE ||
                   type == FUSTypesForUI.SID_TOOLS_USB_DRIVER_REINSTALL;
        }

        /// <summary>
        /// Starts a fresh update check for a newly connected device; the work continues in the
        /// background after this returns.
        /// </summary>
        public void ResetFUSService(DeviceInfo info)
        {
            Call_FUSCheckDeviceUpdateInfo(info);
        }

        /// <summary>
        /// Async void, so the caller cannot await it, and control returns at the first await.
        /// </summary>
        private async void Call_FUSCheckDeviceUpdateInfo(DeviceInfo info)
        {
            if (FUSManager.Instance == null)
            {
                return;
            }
            // Marks the device connected and turns off the title-menu item before any check runs.
            FUSManager.Instance.SetDeviceConnected(true);
            FUSManager.Instance.SetFUSObexTitleMenu(false);

            // Without a network connection no check runs and the cached info and status keep their
            // previous values.
            if (EtcHelper.IsNetWorkConnectionCheck())
            {
                FUSManager.Instance.FUSCheckUpdateDevice(info, UPDATE_BINARY_TYPE.UBTYPE_FUS_HOMEBINARY);
                // The version step runs only for a non-empty DeviceID, after a short delay that
                // follows the manager's update check.
                if (string.IsNullOrEmpty(info.DeviceID) == false)
                {
                    await Task.Delay(100);
                    GetFUSCheckDeviceVersionInfo(info.DeviceID);
                }
            }
        }

        /// <summary>
        /// Settles the error code for the check, maps it to a status and raises
        /// OnDeviceInfoStatusEvent with the results.
        /// </summary>
        private async void GetFUSCheckDeviceVersionInfo(string deviceID)
        {
            if (deviceID.Length == 0)
            {
                return;
            }

            // Stops quietly if the manager has no device info, so no status event is raised for
            // this check.
            DeviceInfo deviceInfo = FUSManager.Instance.GetDeviceInfo();
            if( deviceInfo == null!)
            {
                return;
            }
            
            // Stores the ID that StartFUSUpdate later reads from the manager.
            FUSManager.Instance.m_strDeviceID = deviceID;
            // When Version, HiddenVersion and ProductCode are all empty, the code 99 goes on the
            // existing info object and its other fields are left as they were.
            if (deviceInfo.Version.Length == 0 && deviceInfo.HiddenVersion.Length == 0 && deviceInfo.ProductCode.Length == 0)
            {
                fusUpdateInfo.m_nErrorCode = 99;
            }
            else
            {
                fusUpdateInfo = FUSManager.Instance.m_fInfo;
            }

            // check agent version info
            if (AGENT_UPDATE_CHECK.AGENT_UPDATE_UNKNOWN == FUSManager.Instance.GetNeedAgentUpdate())
            {
                // Runs the agent check only while the answer is still unknown; the condition below
                // reads the answer again afterwards.
                FUSManager.Instance.FUSCheckIsUpdateAgent();
            }

            if (AGENT_UPDATE_CHECK.AGENT_UPDATE_AVAIL == FUSManager.Instance.GetNeedAgentUpdate())
            {
                // Writes code 2 to both the cached info and the manager's info, overriding
                // whatever the version step set.
                fusUpdateInfo.m_nErrorCode = 2;
                FUSManager.Instance.m_fInfo.m_nErrorCode = 2;
            }

            await HandleFUSErrorcodes();
            OnDeviceInfoStatusEvent?.Invoke(fusUpdateInfo, fusUpdateStatus);
        }

        /// <summary>
        /// Maps the numeric error code to fusUpdateStatus and, for some codes, a bottom-bar
        /// message. Exceptions are logged and swallowed, so the caller still raises its status
        /// event.
        /// </summary>
        private async Task HandleFUSErrorcodes()
        {
            try
            {
                switch ((FUS_RESULT_CODE)fusUpdateInfo.m_nErrorCode)
                {
                    case FUS_RESULT_CODE.NoError:
                    // Both no-error codes take the same path and wait briefly before the version
                    // comparison.
                    case FUS_RESULT_CODE.NoErrorBada:
                        await Task.Delay(100);
                        HandleNoErrorCase();
                        break;

                    case FUS_RESULT_CODE.NotSupportFirmware:
                    case FUS_RESULT_CODE.MCCFail:
                        fusUpdateStatus = FUS_Staus.FUS_UNOFFICIAL_VERSION;
                        OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_DEFAULT, "");
                        break;

                    case FUS_RESULT_CODE.Blocking:
                        fusUpdateStatus = FUS_Staus.FUS_SUPPORT_UPDATE;
                        // Both branches show the agent-update bar; only the message key depends on
                        // whether an agent update is available.
                        if (AGENT_UPDATE_CHECK.AGENT_UPDATE_AVAIL == FUSManager.Instance.GetNeedAgentUpdate())
                        {
                            OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSAGENTUPDATE, "FUS_MSG_NEED_AGENT_UPDATE");
                        }
                        else
                        {
                            OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSAGENTUPDATE, "MSG_UpdateSmartSwitch1");
                        }
                        break;

                    case FUS_RESULT_CODE.IsSameVersion:
                        // Same version sets a status but raises no bottom-bar event; the network
                        // and server error case below does the same.
                        fusUpdateStatus = FUS_Staus.FUS_DONTKNOW_UPDATE;
                        break;

                    case FUS_RESULT_CODE.NetworkError:
                    case FUS_RESULT_CODE.ServerError:
                        fusUpdateStatus = FUS_Staus.FUS_NETWORK_ERROR;
                        break;

                    case FUS_RESULT_CODE.OverDownloadCount:
                        fusUpdateStatus = FUS_Staus.FUS_UNOFFICIAL_VERSION;
                        OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE, "MSG_FWU_OverDownloadCount");
                        break;

                    case FUS_RESULT_CODE.LimitBinary:
                        fusUpdateStatus = FUS_Staus.FUS_UNOFFICIAL_VERSION;
                        OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE, "MSG_FWU_LimitBinary");
                        break;

                    case FUS_RESULT_CODE.LimitFusService:
                        fusUpdateStatus = FUS_Staus.FUS_UNOFFICIAL_VERSION;
                        OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE, "FUS_MSG_Upgrade_Later");
                        break;
                }
            }
            catch
            {
                FUSManager.Instance.FUSLoger("EXCEPTION SGeneralView FUSCheckDeviceUpdateInfo", "HandleFUSErrorcodes", 296);
            }
        }

        /// <summary>
        /// Sets the status to FUS_SUPPORT_UPDATE, then compares the Android numbers in the current
        /// and latest OS strings to choose between the downgrade bar, the update bar, or no event.
        /// </summary>
        private void HandleNoErrorCase()
        {
            bool bDoNotRollback = false;
            fusUpdateStatus = FUS_Staus.FUS_SUPPORT_UPDATE;
            string currentOSVersion = fusUpdateInfo.m_strCurrentOSVersion;
            string latestOSVersion = fusUpdateInfo.m_strLatestOSVersion;

            FUSManager.Instance.FUSLoger("###Current Version : " + currentOSVersion, "HandleNoErrorCase", 309);
            FUSManager.Instance.FUSLoger("###New Version : " + latestOSVersion, "HandleNoErrorCase", 310);

            // If either string is empty, nothing is parsed, m_bRollback keeps its value and only
            // the status change stands.
            if (currentOSVersion.Length > 0 && latestOSVersion.Length > 0)
            {
                int nCurrentAosPos = currentOSVersion.IndexOf("Android");
                int nLatestAosPos = latestOSVersion.IndexOf("Android");

                if (nCurrentAosPos >= 0 && nLatestAosPos >= 0)
                {
                    // Moves each index past the seven characters of "Android", to where the number
                    // starts.
                    nCurrentAosPos += 7;
                    nLatestAosPos += 7;

                    // Finds the first ")" in the string; if it comes before the number start, the
                    // check below skips parsing.
                    int nCurrentBregPos = currentOSVersion.IndexOf(")");
                    int nLatestBregPos = latestOSVersion.IndexOf(")");

                    if (nCurrentAosPos < nCurrentBregPos && nLatestAosPos < nLatestBregPos)
                    {
                        int nCurrentAos = 0, nLatestAos = 0;
                        // For "(Android 11)" the slice is " 11", which TryParse reads as 11
                        // because leading white space is allowed; a slice that fails to parse
                        // gives 0.
                        int.TryParse(currentOSVersion.Substring(nCurrentAosPos, nCurrentBregPos - nCurrentAosPos), out nCurrentAos);
                        int.TryParse(latestOSVersion.Substring(nLatestAosPos, nLatestBregPos - nLatestAosPos), out nLatestAos);

                        // Example: current 11 and latest 10 sets m_bRollback; since 11 is at least
                        // 9, bDoNotRollback is also set, but the rollback branch below is checked
                        // first.
                        if (nCurrentAos > nLatestAos)
                        {
                            fusUpdateInfo.m_bRollback = true;
                        }

                        if (nCurrentAos >= 9)
                        {
                            bDoNotRollback = true;
                        }
                    }
                }
            }

            // When neither flag is set, no bottom-bar event is raised.
            if (fusUpdateInfo.m_bRollback)
            {
                OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSDOWNGRADE, "");
            }
            else if (bDoNotRollback)
            {
                OnFUSDeviceUpdateInfoEvent?.Invoke(BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE, "");
            }
        }

        /// <summary>
        /// Method Name : StartFUSUpdate
        /// Description : Start FUS Update
        /// </summary>
        public void StartFUSUpdate()
        {
            // Reads the ID stored by GetFUSCheckDeviceVersionInfo, so a completed device check
            // should come first.
            string strDeviceID = FUSManager.Instance.m_strDeviceID;
            try
            {
                // Hides the notice popup's ask button before starting the update.
                FUSManager.Instance.ShowNotiPopupAskBtn(false);
                FUSManager.Instance.FUSExecuteFromMainMenu(strDeviceID);
            }
            catch
            {
                // Any exception from the two calls above is logged with the device ID and goes no
                // further.
                FUSManager.Instance.FUSLoger("[FUS 4.0] Button_Clicked(FirmwareUpdate) : GetDeviceInfomation Error! // strDeviceID = " + strDeviceID, "StartFUSUpdate", 360);
                return;
            }
        }

        /// <summary>
        /// Method Name : StartEmergencyRecoveryNInitialization
        /// Description : Start FUS Emergency Recovery
        /// </summary>
        public void StartEmergencyRecoveryNInitialization()
        {
            FUSManager.Instance.FUSExecuteFromMenu(FUSTypesForUI.SID_TOOLS_EMERGENCY_FIRMWARE_RECOVERY, "");
        }

        /// <summary>
        /// Method Name : SaveSetting
        /// Description : save Doenload setting function
        /// </summary>
        public void SaveSetting(bool bPreDownload, ObservableCollection<TargetDevice>? preDownloadedList)
        {
            // A null list returns before the pre-download flag is saved as well.
            if (preDownloadedList == null)
            {
                return;
            }
            FUSManager.Instance.SetPredownloadStatus_Exported(bPreDownload);           

            // target from UI
            ObservableCollection<string> checkedRegKeyPath = new ObservableCollection<string>();
            // Collects the registry key paths of the rows the user ticked.
            foreach (TargetDevice targetInfo in preDownloadedList)
            {
                if (targetInfo.IsChecked)
                {
                    checkedRegKeyPath.Add(targetInfo.RegKeyPath);
                }
            }

            // target from FUS
            var dataFromDevice = FUSManager.Instance.GetPredownloadList();
            List<SmartSwitchApp.Core.Models.FUS.PredownloadInfo> newList = new();
            // Rebuilds the manager's own list, so rows that exist only in the UI list are ignored.
            foreach (var uiItem in dataFromDevice)
            {
                
                SmartSwitchApp.Core.Models.FUS.PredownloadInfo info = new();
                info.m_strVersion = uiItem.m_strVersion;
                info.m_strModelName = uiItem.m_strModelName;
                info.m_bPredownloadCompleted = uiItem.m_bPredownloadCompleted;
                info.m_strPredownloadPath = uiItem.m_strPredownloadPath;
                info.m_strRegKeyPath = uiItem.m_strRegKeyPath;
                info.m_strProductCode = uiItem.m_strProductCode;
                // Each entry starts disabled and is enabled only if its key path was ticked; for
                // example, with entries A and B and only B ticked, A is saved disabled and B
                // enabled.
                info.m_bPredownloadEnable = false;
                foreach (var regPath in checkedRegKeyPath)
                {
                    if (regPath == info.m_strRegKeyPath)
                    {
                        info.m_bPredownloadEnable = true;
                        break;
                    }
                }
                newList.Add(info);
            }
            // Saves the flag and the rebuilt list together.
            FUSManager.Instance.SetPredownloadList(bPreDownload, newList);
        }

        /// <summary>
        /// Rebuilds predownloadUIInfos and a matching row list from the manager's pre-download
        /// entries, one of each per entry.
        /// </summary>
        public ObservableCollection<TargetDevice> UpdatePreDownloadDataToListView()
        {
            List<SmartSwitchApp.Core.Models.FUS.PredownloadInfo> datas = FUSManager.Instance.GetPredownloadList();
            predownloadUIInfos.Clear();
            // With no entries, the cleared cache and a new empty collection are the result.
            if (datas.Count == 0)
            {
                return new ObservableCollection<TargetDevice>();
            }

            ObservableCollection<TargetDevice> uiDatas = new();
            foreach (var item in datas)
            {
                predownloadUIInfos.Add(new PredownloadUIInfo(item));
                // Each row's tick mirrors the stored enable flag, and SaveSetting later matches
                // rows back to entries by RegKeyPath.
                uiDatas.Add(new TargetDevice { RegKeyPath = item.m_strRegKeyPath, DeviceName = item.m_strModelName, IsChecked = item.m_bPredownloadEnable });
            }

            return uiDatas;
        }


        public void FUSStartCheckUpdate()
        {
            FUSManager.Instance.FUSStartCheckUpdate();
        }

        public void ShowPrivacyPolicy()
        {
            FUSManager.Instance.FUSExecuteFromMenu(FUSTypesForUI.SID_TITLE_BTN_PRIVACY_NOTICE, "");
        }

       public void FUSDeviceDisconnected()
        {
            FUSManager.Instance.DeviceDisconnected();
        }

        /// <summary>
        /// Hands back the info and status cached by the latest check; both keep their initial
        /// values until a check completes.
        /// </summary>
        public FUS_Staus GetDeviceUpdateAvailable(ref FUS_UPDATE_INFO info)
        {
            info = fusUpdateInfo;
            return fusUpdateStatus;
        }

        public void StartInitialiationAfterBackup()
        {
            // Fire and forget: after a short delay, the manager call runs on a thread-pool thread,
            // and this method returns at once.
            _ = Task.Run(async () =>
            {
                await Task.Delay(100);
                FUSManager.Instance.StartInitialiationAfterBackup(); 
            });
        }

        public bool IsPredownloadState()
        {
             return FUSManager.Instance.GetPredownloadStatus();
        }

        #endregion
    }
}
