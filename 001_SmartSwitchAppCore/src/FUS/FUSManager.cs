using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SmartSwitchApp.Core.FUS.FUSIPCServer;
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Models.FUS;
using SmartSwitchApp.Core.Utils;
#if WINDOWS
using Microsoft.Win32;
#endif

namespace SmartSwitchApp.Core.FUS
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class FUSManager : FUSBase
    {
        private static FUSManager? _instance;

        private const string REG_VALUE_FUS_NOTI_POPUP = "FusNotiPopup";
        private const string REG_VALUE_FUS_BATTERY_CHECK = "Battery";

    public FUS_UPDATE_INFO m_fInfo = new FUS_UPDATE_INFO();
    public DeviceInfo _deviceInfo;
    private static bool m_bDeviceConnected = false;
    private bool bOdeStatus;
    private List<ObexCommand> m_vtSendCommandList = new List<ObexCommand>();
    private static bool bMainWindowDimmed = false;
    private static bool m_bKiesLiveUpdate = false;
    private static bool m_bCanceledKiesLiveUpdate = true;
    private static bool m_bNotiPopup_AskBtn = false;
    public string m_strDeviceID;
    private string m_strModelName = "";
    private static object connectionLock = new object();
    private static object _threadSafeLock = new object();
    private static object _threadPopup = new object();
    private FUSUICallBack _callback;
    private UPDATE_BINARY_TYPE m_BinaryType;
    private FUSAgentHelper m_agentHelper;
    private dynamic OnDeviceRequestCallBack;
    private static AutoResetEvent batteryCheckWaitEvent = new AutoResetEvent(false);
    private static AutoResetEvent rootingCheckWaitEvent = new AutoResetEvent(false);
    private static AutoResetEvent sizeCheckWaitEvent = new AutoResetEvent(false);
    private static AutoResetEvent odeRequestWaitEvent = new AutoResetEvent(false);
        public static FUSManager Instance
        {
            get
            {
                _instance ??= Singleton<FUSManager>.Instance;

                return _instance;
            }
        }

        public FUSManager()
        {
            SetDeviceConnected(false);

            m_agentHelper = new FUSAgentHelper(this);

            bOdeStatus = false;
            
            if (OnDeviceRequestCallBack == null)
            {
                OnDeviceRequestCallBack = new DeviceManagerHelper.OnDeviceRequestCallback(OnDeviceRequestCallback);
            }
            FUSPipeService.CreateFUSIPCServer();
        }

        public bool InitFUSManager()
        {
            return FUSPipeService.FUSSetCallerProgram();
        }

        public void StopFUSManager()
        {
            FUSPipeService.StopFUSIPCServer();
        }

        public void RegisterFUSCallback(FUSUICallBack callBack)
        {
            _callback = callBack;
        }

        public void FUSStartCheckUpdate()
        {
            FUSStartCheckUpdateThread();
        }

        private void FUSStartCheckUpdateThread()
        {
            if (FUSCheckIsUpdateAgent())
            {
                FUSExecuteFromMenu(FUSTypesForUI.FUS_AGNETUPDATE_NOTI_POPUP);
                return;
            }

            FUSCheckEmergencyRecovery();
        }

        private void FUSCheckEmergencyRecovery()
        {
            lock (_threadSafeLock)
            {
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckEmergencyRecovery", 116);
                FUSLoger("!!!!!!!!! Lock for EmergencyCheck !!!!!!!!!", "FUSCheckEmergencyRecovery", 117);
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckEmergencyRecovery", 118);
                if (FUSPipeService.IsRecoveryList_Exported())
                {
                    FUSExecuteFromMenu(FUSTypesForUI.FUS_RECOVERY_NOTI_POPUP);
                }
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckEmergencyRecovery", 127);
                FUSLoger("!!!!!!!! UnLock for EmergencyCheck !!!!!!!!", "FUSCheckEmergencyRecovery", 128);
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckEmergencyRecovery", 129);
            }
        }

        public bool FUSCheckIsUpdateAgent()
        {
            lock (_threadSafeLock)
            {
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 137);
                FUSLoger("!!!!!!!!!!!!! Lock for Agent !!!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 138);
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 139);
                FUSLoger("FUSCheckIsUpdateAgent", "FUSCheckIsUpdateAgent", 140);

                bool ret = FUSPipeService.FUSCheckIsUpdateAgent();

                FUSLoger($"FUSCheckIsUpdateAgent Return => {ret}", "FUSCheckIsUpdateAgent", 142);
                m_agentHelper.SetNeedAgentUpdate(ret);
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 146);
                FUSLoger("!!!!!!!!!!!! UnLock for Agent !!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 147);
                FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckIsUpdateAgent", 148);
                return ret;
            }
        }

        public void FUSExecuteFromMainMenu(string strDeviceID)
        {
            this.ThreadFunc_FUSMenu(UPDATE_BINARY_TYPE.UBTYPE_FUS_HOMEBINARY,
                FUSTypesForUI.FUS_BUTTON_FROM_MAIN, strDeviceID);
        }

        public void FUSExecuteFromMenu(FUSTypesForUI commandId, string strDeviceID = "")
        {
            if (commandId == FUSTypesForUI.SID_TOOLS_EMERGENCY_FIRMWARE_RECOVERY ||
                commandId == FUSTypesForUI.SID_TOOLS_FIRMWARE_UPGRADE)
            {
                if (DeviceManagerHelper.IsExistWaitingTask() > 0)
                {
                    FUSLoger("waiting job is working.", "FUSExecuteFromMenu", 165);
                    return;
                }
            }

            string id = strDeviceID;

            if (commandId == FUSTypesForUI.SID_TOOLS_FIRMWARE_UPGRADE && !string.IsNullOrEmpty(m_strDeviceID))
            {
                id = m_strDeviceID;
            }

            ThreadFunc_FUSMenu(UPDATE_BINARY_TYPE.UBTYPE_FUS_B_TYPE_NONE, commandId, id);
        }

        private void ChangeMainWindowEnableStatusAwait(bool bDisable)
        {
            Task.Run(async () =>
            {
                await this.ChangeMainWindowEnableStatus((bool)bDisable);
            }).Wait();
        }

        private async Task ChangeMainWindowEnableStatus(bool bDisable)
        {
            try
            {
                if (bMainWindowDimmed == bDisable)
                {
                    return;
                }

                bMainWindowDimmed = (bool)bDisable;

                if (_callback != null)
                {
                    _callback.Invoke(FUSTypesForUI.UM_MAINWINDOW_ACTIVE, bDisable);
                    await Task.Delay(100);
                }
            }
            catch
            {
                this.FUSLoger("ThreadFunc_FUSMenu : Main Window Activity Change Error", "ChangeMainWindowEnableStatus", 211);
            }
        }

        private async void ThreadFunc_FUSMenu(UPDATE_BINARY_TYPE binaryType, FUSTypesForUI commandId, string strDeviceID)
        {
            await this.ChangeMainWindowEnableStatus(true);

			lock(_threadPopup)
            {
                switch (commandId)
                {
                    case FUSTypesForUI.SID_TITLE_BTN_PRIVACY_NOTICE:
                        {
                            FUSLoger("Call FUS Privacy Notice Menu", "ThreadFunc_FUSMenu", 224);

                            DeviceManagerHelper.StopDeviceController(false);

                            FUSMenuPrivacyNoticePopup();

                            DeviceManagerHelper.RunDeviceController();
                            break;
                        }
                    case FUSTypesForUI.SID_TOOLS_EMERGENCY_FIRMWARE_RECOVERY:
                        {
                            FUSLoger("Call FUS Recovery Menu", "ThreadFunc_FUSMenu", 231);

                            DeviceManagerHelper.StopDeviceController(false);
                            FUSMenuEmergencyRepairAndInitialize(m_strDeviceID);
                            DeviceManagerHelper.RunDeviceController();
                            break;
                        }
                    case FUSTypesForUI.FUS_BUTTON_FROM_MAIN:
                        {
                            Execute_FUSButtonFromMain(binaryType, strDeviceID);
                            break;
                        }
                    case FUSTypesForUI.FUS_UPGRADE_NOTI_POPUP:
                        {
                            if (GetDeviceConneted())
                            {
                                ShowNotiPopupAskBtn(true);
                                FUSExecuteFromMainMenu(strDeviceID);
                                return;
                            }
                            break;
                        }
                    case FUSTypesForUI.FUS_AGNETUPDATE_NOTI_POPUP:
                        if (m_agentHelper.FUSShowAgentUpdateNotiBox())
                        {
                            _callback.Invoke(FUSTypesForUI.FUS_REQUEST_TO_CLOSE_MAINWINDOW, null);
                        }

                        break;
                    case FUSTypesForUI.SID_TOOLS_USB_DRIVER_REINSTALL:
                        {
                            FUSLoger("Call USB Driver reinstall", "ThreadFunc_FUSMenu", 260);
                            FUSLoger("Deactivate Device Controller (EMERGENCY MENU)", "ThreadFunc_FUSMenu", 261);

                            FUSLoger("Activate Device Controller (EMERGENCY MENU)", "ThreadFunc_FUSMenu", 264);
                            break;
                        }
                    case FUSTypesForUI.FUS_RECOVERY_NOTI_POPUP:
                        if (FUSPipeService.ShowRecoveryMessageBox_Exported())
                        {
                            FUSLoger("Call FUS Recovery Menu", "ThreadFunc_FUSMenu", 271);
                            FUSLoger("Deactivate Device Controller (EMERGENCY MENU)", "ThreadFunc_FUSMenu", 272);
                            DeviceManagerHelper.StopDeviceController(false);

                            FUSMenuEmergency();

                            FUSLoger("Activate Device Controller (EMERGENCY MENU)", "ThreadFunc_FUSMenu", 275);

                            DeviceManagerHelper.RunDeviceController();
                        }
                        break;
                }
            }

            await this.ChangeMainWindowEnableStatus(false);
            await Task.Delay(10);
        }

        private void Execute_FUSButtonFromMain(UPDATE_BINARY_TYPE binaryType, string strDeviceID)
        {
            if (GetKiesLiveUpdate() || m_fInfo.m_nErrorCode == 2)
            {
                if (m_bKiesLiveUpdate && !m_bCanceledKiesLiveUpdate)
                {
                    m_bCanceledKiesLiveUpdate = true;
                    return;
                }

                if (m_agentHelper.GetNeedAgentUpdate() == AGENT_UPDATE_CHECK.AGENT_UPDATE_AVAIL)
                {
                    if (m_agentHelper.FUSShowAgentUpdateNotiBox())
                    {
                        _callback.Invoke(FUSTypesForUI.FUS_REQUEST_TO_CLOSE_MAINWINDOW, null);
                    }
                    return;
                }
                return;
            }

            int currentJob = DeviceManagerHelper.GetCurrentDeviceJob();

            if (currentJob != 0)
            {
                _callback.Invoke(FUSTypesForUI.FUS_OTHER_TASK_NOTICE, currentJob);
                return;
            }

            if (GetDeviceConneted() == true)
            {
                this.FUSLoger("FirmwareUpgrade Button has been pressed.", "Execute_FUSButtonFromMain", 339);

                DeviceInfo deviceInfo = GetDeviceInfo();

                this.m_fInfo = this.FUSCheckUpdateDevice(deviceInfo, binaryType);
                bool bDoNotNoti = true;

                if (ShowUpgradeNoticeWindow(this.m_fInfo, this.m_fInfo.m_strDisplayModelName, ref bDoNotNoti))
                {
                    DevicePreCheck(binaryType, strDeviceID);
                }
            }
        }

        private bool FUSMenuPrivacyNoticePopup()
        {

            FUSLoger(" FUSMenuPrivacyNoticePopup", "FUSMenuPrivacyNoticePopup", 365);

            bool ret = FUSPipeService.ShowFUSMenuPrivacyNoticePopup_Exported();

            FUSLoger($"FUSMenuPrivacyNoticePopup Return => {ret}", "FUSMenuPrivacyNoticePopup", 368);

            return ret;
        }

        private void FUSMenuEmergencyRepairAndInitialize(string strDeviceID)
        {
            var selmenu = FUS_SELECTED_MENU.MENU_EMERGENCY_REPAIR;
            DeviceInfo deviceInfo = GetDeviceInfo();

            FUSLoger("GetDeviceInfo: " + strDeviceID, "FUSMenuEmergencyRepairAndInitialize", 379);
            FUSLoger("Call DevicePreCheck Func", "FUSMenuEmergencyRepairAndInitialize", 380);

            this.m_fInfo = FUSCheckUpdateDevice(deviceInfo, UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY);
            int deviceConDisconStatus = 0;
            int nSelectedMenu = (int)selmenu;
            var iRet = FUSPipeService.ShowEmergencyRepairAndInitialize_Exported(ref nSelectedMenu, GetDeviceConneted(),
                                    m_fInfo.m_strCurrentDisplayVersion, m_fInfo.m_strLatestDisplayVersion,
                                    ref deviceConDisconStatus);
            selmenu = (FUS_SELECTED_MENU)nSelectedMenu;
            if (iRet)
            {
                switch (selmenu)
                {
                    case FUS_SELECTED_MENU.MENU_FACTORY_UPDATE:
                        if (FUSIsNeedUSBDriver())
                        {
                            _callback.Invoke(FUSTypesForUI.FUS_INSTALL_USB_DRIVER, null);
                        }
                        else
                            DevicePreCheck(UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY, m_strDeviceID);
                        break;
                    default: break;
                }
            }
            else
            {
                switch (deviceConDisconStatus)
                {
                    case 1:
                        {
                            int deviceState = 0;
                            DeviceInfo conDevInfo = new DeviceInfo();
                            DeviceManagerHelper.GetConnectedDeviceInfo((IntPtr info, int state) =>
                            {
                                DeviceInfoWrapper tDevInfo = Marshal.PtrToStructure<DeviceInfoWrapper>(info);

                                conDevInfo = new DeviceInfo(tDevInfo);
                                deviceState = state;
                            });

                            string strInfoDeviceID = deviceInfo?.DeviceID ?? string.Empty;

                            if (!String.IsNullOrEmpty(strInfoDeviceID) || !String.IsNullOrEmpty(conDevInfo?.DeviceID))
                            {
                                if (strInfoDeviceID.Contains("PID_685D") && strInfoDeviceID.Contains("VID_04E8"))
                                {
                                    deviceState = 1;
                                }

                                FUSLoger($"deviceState: {deviceState}", "FUSMenuEmergencyRepairAndInitialize", 426);

                                string cikSaveModel = conDevInfo?.ModelName ?? string.Empty;

                                int nCheckBackupPopupResult = FUSPipeService.ShowDeviceInitializePopup_Exported(deviceState, cikSaveModel);
                                if (nCheckBackupPopupResult == 2)
                                {
                                    break;
                                }
                                else if (nCheckBackupPopupResult == 3)
                                {
                                    _callback.Invoke(FUSTypesForUI.UM_BACKUP_FOR_DEVICE_INIT, null);
                                }
                                else
                                {
                                    if (deviceState == 1)
                                    {
                                        FUSPipeService.StartDeviceInitialize_Exported();
                                    }
                                    else
                                    {
                                        FUSInitializationNoDLMode();
                                    }
                                }	
                            }
                            else
                            {
                                FUSLoger("Cannot Execute Device Initialize(Cannot get device info)", "FUSMenuEmergencyRepairAndInitialize", 451);
                            }
                        }
                        break;
                    
                    default:
                        break;
                }
            }
        }

        public FUS_UPDATE_INFO FUSCheckUpdateDevice(DeviceInfo info, UPDATE_BINARY_TYPE BinaryType = UPDATE_BINARY_TYPE.UBTYPE_FUS_HOMEBINARY)
        {
            lock (_threadSafeLock)
            {
                this.m_fInfo = FUSPipeService.FUSCheckDeviceUpdate(info);
            }

            FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckUpdateDevice", 463);
            FUSLoger("!!!!!!!!!!! UnLock for Plugin !!!!!!!!!!!!!!", "FUSCheckUpdateDevice", 464);
            FUSLoger("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", "FUSCheckUpdateDevice", 465);

            FUSLoger($"CurrentOSVersion = {m_fInfo.m_strCurrentOSVersion} Length = {m_fInfo.m_strCurrentOSVersion.Length}", "FUSCheckUpdateDevice", 467);
            FUSLoger($"LatestOSVersion = {m_fInfo.m_strLatestOSVersion} Length = {m_fInfo.m_strLatestOSVersion.Length}", "FUSCheckUpdateDevice", 468);

            return m_fInfo;
        }

        private bool FUSIsNeedUSBDriver()
        {
            return false;
        }

        private bool FUSCallObexCommand()
        {
            this.SendObexCommand(OBEX_COMMAND.OBEX_CM_BATTERY_CHECK, 0);

            batteryCheckWaitEvent.WaitOne();

            if (m_fInfo.m_rootingSupport == ROOTING_SUPPORT.ROOTING_CHECK_SUPPORT)
            {
                this.FUSLoger("FUSCallObexCommand : OBEX_CM_ROOTING_CHECK", "FUSCallObexCommand", 488);

                this.SendObexCommand(OBEX_COMMAND.OBEX_CM_ROOTING_CHECK, 0);

                rootingCheckWaitEvent.WaitOne();
            }

            if (m_fInfo.m_nMemSizeCheck > 0)
            {
                this.FUSLoger("FUSCallObexCommand : FUS_ENUM::OBEX_CM_SIZE_CHECK", "FUSCallObexCommand", 495);

                this.SendObexCommand(OBEX_COMMAND.OBEX_CM_SIZE_CHECK, 0);

                sizeCheckWaitEvent.WaitOne();
            }

            return true;
        }

        private void SendObexCommand(OBEX_COMMAND ObexCM, int nTryCount = 0)
        {
            CommandType ct = CommandType.FUS_BatteryGetLevel;

            switch (ObexCM)
            {
                case OBEX_COMMAND.OBEX_CM_BATTERY_CHECK:
                case OBEX_COMMAND.OBEX_CM_BATTERY_CHECK_MENU:
                    ct = CommandType.FUS_BatteryGetLevel;
                    break;
                case OBEX_COMMAND.OBEX_CM_ROOTING_CHECK:
                case OBEX_COMMAND.OBEX_CM_ROOTING_CHECK_MENU:
                    ct = CommandType.FUS_Sysscope;
                    break;
                case OBEX_COMMAND.OBEX_CM_SIZE_CHECK:
                case OBEX_COMMAND.OBEX_CM_SIZE_CHECK_MENU:
                    ct = CommandType.FUS_SizeCheck;
                    break;
                case OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE:
                case OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE_MENU:
                    ct = CommandType.FUS_EnterFusMode;
                    break;
                case OBEX_COMMAND.OBEX_CM_GET_ODE_STATUS:
                case OBEX_COMMAND.OBEX_CM_GET_ODE_STATUS_MENU:
                    ct = CommandType.FUS_GetOdeStatus;
                    break;
                default:
                    this.FUSLoger("SendObexCommand : Not Support Command", "SendObexCommand", 530);
                    return;
            }

            FUSSendObexParam param = new FUSSendObexParam();
            param.nTryCount = nTryCount;
            param.strDeviceID = m_strDeviceID;
            param.enObexCommand = ct;
            param.ObexCM = ObexCM;

            this.SendObexCommandThread(param);

            Task.Delay(10).Wait();
        }

        private void SendObexCommandThread(FUSSendObexParam param)
        {
            lock (_threadSafeLock)
            {
                int nJob = DeviceManagerHelper.RunFUSDeviceJob((int)param.enObexCommand, param.strDeviceID);

                ObexCommand copy = new ObexCommand();

                switch (param.ObexCM)
                {
                    case OBEX_COMMAND.OBEX_CM_BATTERY_CHECK:
                    case OBEX_COMMAND.OBEX_CM_SIZE_CHECK:
                    case OBEX_COMMAND.OBEX_CM_ROOTING_CHECK:
                    case OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE:
                    case OBEX_COMMAND.OBEX_CM_GET_ODE_STATUS:
                        copy.SetObexCommand(nJob, param.enObexCommand, param.nTryCount, false);
                        break;
                    case OBEX_COMMAND.OBEX_CM_BATTERY_CHECK_MENU:
                    case OBEX_COMMAND.OBEX_CM_SIZE_CHECK_MENU:
                    case OBEX_COMMAND.OBEX_CM_ROOTING_CHECK_MENU:
                    case OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE_MENU:
                    case OBEX_COMMAND.OBEX_CM_GET_ODE_STATUS_MENU:
                        copy.SetObexCommand(nJob, param.enObexCommand, param.nTryCount, true);
                        break;
                }

                this.FUSLoger("Insert Command list", "SendObexCommandThread", 569);

                m_vtSendCommandList.Add(copy);

                this.FUSLoger($"Command List Size {m_vtSendCommandList.Count}", "SendObexCommandThread", 571);
            }
        }

        private bool GetKiesLiveUpdate()
        {
            return m_bKiesLiveUpdate;
        }

        private bool ShowUpgradeNoticeWindow(FUS_UPDATE_INFO fInfo, string strModelName, ref bool bDoNotNoti)
        {
            bool bRet = false;

            if (GetNotiPopupAskBtn() == true && fInfo.m_bIsAlarmNotify == false)
            {
                this.FUSLoger("FUS Alram Notify - OFF ", "ShowUpgradeNoticeWindow", 590);
                return bRet;
            }

            string strNoti = "";

            FUSUtil.GetFusRegistryStringValue(REG_VALUE_FUS_NOTI_POPUP, ref strNoti);

            if (GetNotiPopupAskBtn() == true && strNoti.ToUpper() == "TRUE")
            {
                return bRet;
            }

            bDoNotNoti = GetNotiPopupAskBtn();

            string modelToShow = strModelName;

            if (fInfo.m_strDisplayModelName.Length > 0)
            {
                modelToShow = fInfo.m_strDisplayModelName;
            }

            string LMRLatestDisplayVersion = "";

            if (m_fInfo.m_bIsOSMRSupport == true && m_fInfo.m_strButtonType == "3")
            {
                LMRLatestDisplayVersion = fInfo.m_strMRLatestDisplayVersion;
            }

            bRet = FUSPipeService.ShowNoticeWindows(modelToShow, fInfo.m_strCurrentDisplayVersion,
                fInfo.m_strLatestDisplayVersion, LMRLatestDisplayVersion, ref bDoNotNoti);

            if (bDoNotNoti == true)
            {
                FUSUtil.SetFUSRegistryStringValue(REG_VALUE_FUS_NOTI_POPUP, "TRUE");
            }

            return bRet;
        }

        public void SetFUSObexTitleMenu(bool bHideMenu)
        {
            string strShow = "";
            FUSUtil.GetFusRegistryStringValue("FusObexTestMenu", ref strShow);

            if (strShow?.ToUpper() != "TRUE")
            {
                return;
            }
        }

        public void ShowNotiPopupAskBtn(bool bEnable)
        {
            m_bNotiPopup_AskBtn = bEnable;
        }

        private bool GetNotiPopupAskBtn()
        {
            return m_bNotiPopup_AskBtn;
        }

        private void FUSMenuEmergency()
        {
            FUSMenuEmergencyRepairAndInitialize(m_strDeviceID);
        }

        private bool isUSB3Device(DeviceInfo deviceInfo)
        {
            bool ret = false;

            if (deviceInfo.USBVersion == "3.0")
                ret = true;

            return ret;
        }

        private bool CheckObecCommandResponse(string strDeviceID)
        {
            FUSLoger("GetDeviceInfo: " + strDeviceID, "CheckObecCommandResponse", 665);

            if (_deviceInfo.ModelName.Length > 0)
            {
                string strData;

                strData = string.Format("0;{0},{1};", _deviceInfo.BatteryLevel, _deviceInfo.Voltage);
                FUSLoger("CheckObecCommandResponse : Battery Check (" + strData + ")", "CheckObecCommandResponse", 673);

                string strBattery = "";

                FUSUtil.GetFusRegistryStringValue(REG_VALUE_FUS_BATTERY_CHECK, ref strBattery);

                if (strBattery.ToUpper() == "FALSE")
                {
                    FUSLoger("CheckObecCommandResponse : Battery Check => Skip", "CheckObecCommandResponse", 678);
                }
                else
                {
                    if (false == FUSPipeService.ObexBatteryCheck_Exported(strData))
                    {
                        return false;
                    }
                }

                if (m_fInfo.m_rootingSupport == ROOTING_SUPPORT.ROOTING_CHECK_SUPPORT)
                {
                    string strRooting = _deviceInfo.RootingCheck;

                    FUSLoger("CheckObecCommandResponse : Rooting Check(" + strRooting + ")", "CheckObecCommandResponse", 689);

                    if (FUSPipeService.ObexRootingCheck_Exported(strRooting) != 0)
                    {
                        return false;
                    }
                }

                if (m_fInfo.m_nMemSizeCheck > 0)
                {
                    if (FUSPipeService.IsSupportSSPMemoryCheck_Exported())
                    {
                        DeviceMemoryInfo deviceMemoryInfo = new DeviceMemoryInfo();

                        DeviceManagerHelper.GetDeviceMemoryInfo((IntPtr arg) =>
                        {
                            deviceMemoryInfo = Marshal.PtrToStructure<DeviceMemoryInfo>(arg);
                        });

                        ulong deviceInternalFreeSize = deviceMemoryInfo.InternalFreeSize;

                        if (!FUSPipeService.SSPMemSizeCheck_Exported(m_fInfo.m_nMemSizeCheck, deviceInternalFreeSize))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        string MemInfoGet = MakeMemorySizeCheckResponse(_deviceInfo);

                        FUSLoger("CheckObecCommandResponse : Size Check\n(" + MemInfoGet + ")", "CheckObecCommandResponse", 712);

                        if (false == FUSPipeService.ObexMemSizeCheck_Exported(m_fInfo.m_nMemSizeCheck, MemInfoGet))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        private bool FUSTizenOdeCheck()
        {
            this.FUSLoger("FUSCallObexCommand : FUS_ENUM::OBEX_CM_GET_ODE_STATUS", "FUSTizenOdeCheck", 723);

            this.SendODECommand(OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_DEVICE, 0);

            odeRequestWaitEvent.WaitOne();

            return bOdeStatus;
        }

        private void SendODECommand(OBEX_ODE_REQUEST OdeRequest, int nTryCount = 0)
        {
            FUSSendObexParam param = new FUSSendObexParam();
            param.nTryCount = nTryCount;
            param.strDeviceID = m_strDeviceID;
            param.enObexCommand = CommandType.FUS_GetOdeStatus;
            param.OdeRequest = OdeRequest;

            SendODECommandThread(param);

            Task.Delay(10).Wait();
        }

        private void SendODECommandThread(FUSSendObexParam param)
        {
            lock (_threadSafeLock)
            {
                if (param.strDeviceID.Length <= 0)
                {
                    return;
                }

                int nJob = DeviceManagerHelper.RunFUSDeviceJob((int)param.enObexCommand, param.strDeviceID);

                ObexCommand copy = new ObexCommand();
                copy.SetObexOdeCommand(nJob, param.enObexCommand, param.OdeRequest, param.nTryCount, false);

                m_vtSendCommandList.Add(copy);
            }
        }

        private string MakeMemorySizeCheckResponse(DeviceInfo deviceInfo)
        {
            string MemInfoGet = "";
            string lastMemInfoGet = "";

            if (deviceInfo.ModelName.Length > 0)
            {
                foreach (DeviceFileSystemInfo info in deviceInfo.arrDeviceFileSystemInfo)
                {
                    lastMemInfoGet = String.Format($"{info.volumeName},{info.Size},{info.Used},{info.Free},{info.BlockSize};");
                    MemInfoGet += lastMemInfoGet;
                    FUSLoger($"vn: {info.volumeName}, size: {info.Size}, used: {info.Used}, free: {info.Free}, bs: {info.BlockSize}", "MakeMemorySizeCheckResponse", 775);
                }
            }
            return MemInfoGet;
        }

        private bool FUSCheckConditionInitUpgrade()
        {
            bool bFactorySupport = true;

            if (m_fInfo.m_factorySupport == FACTORY_SUPPORT.FSUPPORT_SUPPORT_SMART || GetDeviceConneted() == false && (int)m_fInfo.m_factorySupport == 0)
            {
                bFactorySupport = false;
            }

            FUSLoger($"GetDeviceConneted: {m_fInfo.m_factorySupport} bFactorySupport {GetDeviceConneted()} bFactorySupport {bFactorySupport}", "FUSCheckConditionInitUpgrade", 794);

            if (!bFactorySupport)
            {
                string modelName = m_fInfo.m_strDisplayModelName;

                if (modelName.Length == 0)
                {
                    modelName = m_strModelName;
                }
                FUSPipeService.ShowFactoryNotSupportPopup2_Exported(modelName);
                return false;
            }

            return FUSPipeService.ShowFactoryBinaryUpdateCautionView_Exported(m_fInfo.m_strDisplayModelName);
        }

        private bool FUSNormalCaution(UPDATE_BINARY_TYPE BinaryType, ref bool bIsPhoneNumberSave)
        {
            if (UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY == BinaryType)
            {
                FUSLoger("[FUS 3.0] Call FusShowNormalCautionWindow", "FUSNormalCaution", 814);
                if (!FUSPipeService.ShowFactoryCheckUpdateVersionPopup_Exported(m_fInfo.m_strDisplayModelName, m_fInfo.m_strCurrentDisplayVersion, m_fInfo.m_strLatestDisplayVersion))
                {
                    return false;
                }
            }

            if (8 != m_fInfo.m_nErrorCode)
            {
                FUSLoger("[FUS 3.0] Call FusShowNormalCautionWindow", "FUSNormalCaution", 821);
                if (!(FUSPipeService.ShowNormalCautionWindow_Exported(ref bIsPhoneNumberSave)))
                {
                    return false;
                }
            }

            return true;
        }

        private bool BNRProcess(UPDATE_BINARY_TYPE BinaryType)
        {
            if ((int)BinaryType == 0)
            {
                return false;
            }

            if (BinaryType == UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY)
            {
                return false;
            }

            this.FUSLoger("BNRProcess", "BNRProcess", 842);

            return true;
        }

        private int StartFUS_Obex(UPDATE_TYPE UpdateMode, bool bIsPhoneNumberSave, UPDATE_BINARY_TYPE BinaryType, string strDevconinfo)
        {
            string IsPhoneNumberSave = "false";

            if (bIsPhoneNumberSave)
            {
                IsPhoneNumberSave = "true";
            }

            var ret = FUSPipeService.StartFUS_Obex_Exported((int)UpdateMode, IsPhoneNumberSave, (int)BinaryType, strDevconinfo);
            return ret;
        }

        private int PostStartFUS_Obex()
        {
            var ret = FUSPipeService.PostStartFUS_Obex_Exported();
            return ret;
        }

        private void StartFUS(UPDATE_TYPE UpdateMode, bool bIsPhoneNumberSave, UPDATE_BINARY_TYPE BinaryType)
        {
            string IsPhoneNumberSave = "false";

            if (bIsPhoneNumberSave)
            {
                IsPhoneNumberSave = "true";
            }

            FUSPipeService.StartFUS_Exported((int)UpdateMode, IsPhoneNumberSave, (int)BinaryType);
        }

        public void SetPredownloadStatus_Exported(bool bPredownload)
        {
            FUSPipeService.SetPredownloadStatus_Exported(bPredownload);
        }

        public List<PredownloadInfo> GetPredownloadList()
        {
            return FUSPipeService.GetPredownloadList_Exported();
        }

        public void SetPredownloadList(bool bPreDownloadState, List<PredownloadInfo> infos)
        {
            FUSPipeService.SetPredownloadList_Exported(bPreDownloadState, infos);
        }

        public bool GetPredownloadStatus()
        {
            return FUSPipeService.GetPredownloadStatus_Exported();
        }

        public bool GetPredownloadTestModeStatus()
        {
            return FUSPipeService.GetPredownloadTestModeStatus_Exported();
        }

        private OBEX_COMMAND TransferObexCommand(CommandType ObexCM)
        {
            switch (ObexCM)
            {
                case CommandType.FUS_BatteryGetLevel:
                    return OBEX_COMMAND.OBEX_CM_BATTERY_CHECK;
                case CommandType.FUS_Sysscope:
                    return OBEX_COMMAND.OBEX_CM_ROOTING_CHECK;
                case CommandType.FUS_SizeCheck:
                    return OBEX_COMMAND.OBEX_CM_SIZE_CHECK;
                case CommandType.FUS_EnterFusMode:
                    return OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE;
                case CommandType.FUS_GetOdeStatus:
                    return OBEX_COMMAND.OBEX_CM_GET_ODE_STATUS;
                default:
                    return OBEX_COMMAND.OBEX_CM_NONE;
            }
        }

        private void FUS_GetOdeStatus_Process(DeviceJobArgs args, ObexCommand ocTemp)
        {
            this.FUSLoger("FUS_GetOdeStatus_Process", "FUS_GetOdeStatus_Process", 917);

            ChangeMainWindowEnableStatusAwait(true);

            if ((int)ocTemp._odeRequest == 0)
            {
                if (args.StrReserved1 == "0")
                {
                    FUSLoger("FUS_GetOdeStatus_Process : OBEX_ODE_REQUEST_CHECK_DEVICE : Decrypt", "FUS_GetOdeStatus_Process", 925);
                    bOdeStatus = true;

                }
                else if (args.StrReserved1 == "1")
                {
                    FUSLoger("FUS_GetOdeStatus_Process : OBEX_ODE_REQUEST_CHECK_DEVICE : Encrypt", "FUS_GetOdeStatus_Process", 930);
                    bOdeStatus = false;
                    this.SendODECommand(OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_PROCESS, 0);
                }
            }
            else if (ocTemp._odeRequest == OBEX_ODE_REQUEST.OBEX_ODE_REQUEST_CHECK_PROCESS)
            {
                if (args.StrReserved1 == "0")
                {
                    FUSLoger("FUS_GetOdeStatus_Process : OBEX_ODE_REQUEST_CHECK_PROCESS : Decrypt", "FUS_GetOdeStatus_Process", 939);
                }
                else if (args.StrReserved1 == "1")
                {
                    FUSLoger("FUS_GetOdeStatus_Process : OBEX_ODE_REQUEST_CHECK_PROCESS : Encrypt", "FUS_GetOdeStatus_Process", 943);

                    FUSPipeService.ShowOdeCryptCheckPopup_Exported();

                    ChangeMainWindowEnableStatusAwait(false);
                }
                else if (args.StrReserved1 == "2")
                {
                    FUSLoger("FUS_GetOdeStatus_Process : OBEX_ODE_REQUEST_CHECK_PROCESS : Busy", "FUS_GetOdeStatus_Process", 950);

                    FUSPipeService.ShowOdeCryptCheckPopup_Exported();
                    ChangeMainWindowEnableStatusAwait(false);
                }
            }
            odeRequestWaitEvent.Set();
        }

        private string MakeMemorySizeCheckResponseMessageBox(DeviceInfo deviceInfo)
        {
            string MemInfoGet = "";

            if (deviceInfo.ModelName.Length > 0)
            {
                foreach (DeviceFileSystemInfo info in deviceInfo.arrDeviceFileSystemInfo)
                {
                    string line = String.Format($"{info.volumeName},{info.Size},{info.Used},{info.Free},{info.BlockSize};\n");
                    FUSLoger($"vn: {info.volumeName}, size: {info.Size}, used: {info.Used}, free: {info.Free}, bs: {info.BlockSize}", "MakeMemorySizeCheckResponseMessageBox", 970);
                    MemInfoGet += line;
                }
            }
            return MemInfoGet;
        }

        public void SetPredownloadStatus(bool bStatus)
        {
            FUSPipeService.SetPredownloadStatus_Exported(bStatus);
        }

        private async void FUSInitializationNoDLMode()
        {
            ChangeMainWindowEnableStatusAwait(true);

            string strDevconInfo = GetDevconInfoResponse(_deviceInfo);

            if (StartFUS_Obex(UPDATE_TYPE.UTYPE_DEVICE_INITIALIZE, false, UPDATE_BINARY_TYPE.UBTYPE_FUS_HOMEBINARY,
                                strDevconInfo) == 2)
            {
                DeviceManagerHelper.StopDeviceController(false);
                FUSLoger("###@@@ Send Obex Command : AT+FUS?", "FUSInitializationNoDLMode", 994);
                this.SendObexCommand(OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE, 0);
                await Task.Delay(2000);
                this.PostStartFUS_Obex();
                DeviceManagerHelper.RunDeviceController();
            }

            ChangeMainWindowEnableStatusAwait(false);
        }

        public void StartInitialiationAfterBackup()
        {
            FUSInitializationNoDLMode();
        }

        public AGENT_UPDATE_CHECK GetNeedAgentUpdate()
        {
            return m_agentHelper.GetNeedAgentUpdate();
        }

        public void OnDeviceJobEvent(DeviceJobArgs arg)
        {
            lock (_threadSafeLock)
            {
                FUSLoger($"Obex Response : {arg.NJobID}, {arg.EventType}", "OnDeviceJobEvent", 19);

                if (DeviceJobEventType.Event_JobEnd != arg.EventType)
                {
                    return;
                }

                foreach (ObexCommand ocTemp in m_vtSendCommandList)
                {
                    if (ocTemp._nJobID == arg.NJobID)
                    {
                        m_vtSendCommandList.Remove(ocTemp);

                        this.FUSLoger($"Obex Response : {arg.ErrorCode} CommandList Size {m_vtSendCommandList.Count}", "OnDeviceJobEvent", 30);

                        if (ocTemp._enObexEnum == CommandType.FUS_EnterFusMode)
                        {
                            this.FUS_EnterFUSModeJobEnd_Process(arg, ocTemp);
                            return;
                        }
                        else if (ocTemp._enObexEnum == CommandType.FUS_GetOdeStatus)
                        {
                            FUS_GetOdeStatus_Process(arg, ocTemp);
                        }

                        if ((int)arg.ErrorCode == 0)
                        {
                            this.DeviceEventSuccessCase(ocTemp);
                            break;
                        }

                        this.FUSLoger("Obex Response : Error", "OnDeviceJobEvent", 50);

                        OBEX_COMMAND obexCm = TransferObexCommand(ocTemp._enObexEnum);

                        if (ocTemp._nTryCount < 5)
                        {
                            Task.Delay(1000).Wait();

                            this.FUSLoger("Obex Command Retry", "OnDeviceJobEvent", 56);

                            this.SendObexCommand(obexCm, ocTemp._nTryCount + 1);
                            break;

                        }

                        this.FUSLoger("Obex Command Fail. (Not Support Device?)", "OnDeviceJobEvent", 61);

                        if (ocTemp._bShowResponsePopup)
                        {
                            ChangeMainWindowEnableStatusAwait(false);
                        }

                        if (ocTemp._enObexEnum == CommandType.FUS_BatteryGetLevel)
                        {
                            if (m_vtSendCommandList.Count == 0)
                            {
                                batteryCheckWaitEvent.Set();
                            }
                        }
                        else if (ocTemp._enObexEnum == CommandType.FUS_Sysscope)
                        {
                            if (m_vtSendCommandList.Count == 0)
                            {
                                rootingCheckWaitEvent.Set();
                            }
                        }
                        else if (ocTemp._enObexEnum == CommandType.FUS_SizeCheck)
                        {
                            if (m_vtSendCommandList.Count == 0)
                            {
                                sizeCheckWaitEvent.Set();
                            }
                        }
                        break;
                    }
                }
            }
        }

        private void DeviceEventSuccessCase(ObexCommand command)
        {
            this.FUSLoger("Obex Response : Success", "DeviceEventSuccessCase", 84);

            if (command._bShowResponsePopup)
            {
                string value = "";

                FUSLoger("GetDeviceInfo: " + m_strDeviceID, "DeviceEventSuccessCase", 90);

                if (command._enObexEnum == CommandType.FUS_BatteryGetLevel)
                {
                    value = string.Format("0;{0},{1};", _deviceInfo.BatteryLevel, _deviceInfo.Voltage);
                }
                else if (command._enObexEnum == CommandType.FUS_SizeCheck)
                {
                    value = MakeMemorySizeCheckResponseMessageBox(_deviceInfo);
                }
                else if (command._enObexEnum == CommandType.FUS_Sysscope)
                {
                    value = _deviceInfo.RootingCheck;
                }
                else
                {
                    return;
                }

                _callback.Invoke(FUSTypesForUI.FUS_OBEXTEST_RESPONSE, value);

                return;
            }

            if (command._enObexEnum == CommandType.FUS_BatteryGetLevel)
            {
                if (m_vtSendCommandList.Count == 0)
                {
                    batteryCheckWaitEvent.Set();
                }
            }
            else if (command._enObexEnum == CommandType.FUS_SizeCheck)
            {
                if (m_vtSendCommandList.Count == 0)
                {
                    sizeCheckWaitEvent.Set();
                }
            }
            else if (command._enObexEnum == CommandType.FUS_Sysscope)
            {
                if (m_vtSendCommandList.Count == 0)
                {
                    rootingCheckWaitEvent.Set();
                }
            }
            else if (command._enObexEnum == CommandType.FUS_GetOdeStatus)
            {
                if (m_vtSendCommandList.Count == 0)
                {
                    odeRequestWaitEvent.Set();
                }
            }
        }

        public void DeviceDisconnected()
        {
            m_strDeviceID = null;
            m_bDeviceConnected = false;

            FUSPipeService.DisconnecteDevice_Exported();
        }

        private string GetDevconInfoResponse(DeviceInfo deviceInfo)
        {
            string value;

            if (deviceInfo == null)
            {
                return "";
            }

            value = String.Format($"MN({deviceInfo.ModelName});" +
                                $"BASE({deviceInfo.BaseModel});" +
                                $"VER({deviceInfo.Version});" +
                                $"HIDVER({deviceInfo.HiddenVersion});" +
                                $"MNC({deviceInfo.MNC});" +
                                $"MCC({deviceInfo.MCC});" +
                                $"PRD({deviceInfo.ProductCode});" +
                                $"SN({deviceInfo.SerialNumber});" +
                                $"IMEI({deviceInfo.IMEI});" +
                                $"UN({""});" +
                                $"PN({deviceInfo.PhoneNumber});" +
                                $"CON({deviceInfo.Con});" +
                                $"LOCK({deviceInfo.Lock});" +
                                $"LIMIT({deviceInfo.Limit});" +
                                $"SDP({deviceInfo.SDP});" +
                                $"HVID({deviceInfo.HVid});" +
                                $"USER({deviceInfo.User})");

            return value;
        }

        public DeviceInfo GetDeviceInfo()
        {
            DeviceManagerHelper.GetDeviceInfo(OnDeviceRequestCallback);
            return _deviceInfo;
        }
        
        private void OnDeviceRequestCallback(int type, IntPtr arg)
        {
            if (type == 1)
            {
                DeviceInfoWrapper deviceInfoWrapper = Marshal.PtrToStructure<DeviceInfoWrapper>(arg);

                _deviceInfo = new DeviceInfo(deviceInfoWrapper);
            }
        }

        private void DevicePreCheck(UPDATE_BINARY_TYPE BinaryType, string strDeviceID)
        {
            m_BinaryType = BinaryType;
            ChangeMainWindowEnableStatusAwait(true);

            DeviceInfo deviceInfo = GetDeviceInfo();

            FUSLoger("GetDeviceInfo: " + strDeviceID, "DevicePreCheck", 189);
            FUSLoger("Call DevicePreCheck Func", "DevicePreCheck", 190);

            string strModelName = deviceInfo?.ModelName ?? string.Empty;

            if (!string.IsNullOrEmpty(strModelName))
            {
                if (FUSPipeService.IsUseATCommandForKies3(strModelName) == false)
                {
                    this.FUSCallObexCommand();

                    this.FUSLoger("FUSCallObexCommand End", "DevicePreCheck", 198);
                }
                UpdateStart(m_BinaryType, m_strDeviceID);
            }
        }

        private void UpdateStart(UPDATE_BINARY_TYPE BinaryType, string strDeviceID)
        {
            this.FUSLoger("UpdateStart", "UpdateStart", 207);

            ChangeMainWindowEnableStatusAwait(true);


            DeviceInfo deviceInfo = GetDeviceInfo();

            FUSLoger("GetDeviceInfo: " + strDeviceID, "UpdateStart", 211);

            if (string.IsNullOrEmpty(deviceInfo?.ModelName))
            {
                ChangeMainWindowEnableStatusAwait(false);
                return;
            }

            string strModelName = deviceInfo.ModelName;

            if (FUSPipeService.IsUSB3ExceptionModel(strModelName))
            {
                if (isUSB3Device(deviceInfo))
                {
                    FUSPipeService.USB3ConnectionWarnning();
                    ChangeMainWindowEnableStatusAwait(false);
                    return;
                }
            }

            if(!UpdateStart_MemoryCheck(strDeviceID, deviceInfo, strModelName))
            {
                return;
            }

            if (UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY == BinaryType)
            {
                if (!FUSCheckConditionInitUpgrade())
                {
                    ChangeMainWindowEnableStatusAwait(false);
                    return;
                }
            }

            bool bIsPhoneNumberSave = false;

            if (!FUSNormalCaution(BinaryType, ref bIsPhoneNumberSave))
            {
                ChangeMainWindowEnableStatusAwait(false);
                return;
            }

            if(!CheckBnRSupport(BinaryType, strModelName))
            {
                return;
            }

            if (FUSPipeService.IsUseATCommandForKies3(strModelName) == false)
            {
                string strDevconInfo = GetDevconInfoResponse(_deviceInfo);

                if (StartFUS_Obex(UPDATE_TYPE.UTYPE_UPDATE, bIsPhoneNumberSave, BinaryType, strDevconInfo) == 2)
                {
                    DeviceManagerHelper.StopDeviceController(false);
                    this.FUSLoger("###@@@ Send Obex Command : AT+FUS?", "UpdateStart", 262);
                    this.SendObexCommand(OBEX_COMMAND.OBEX_CM_ENTER_FUSMODE, 0);
                    Task.Delay(2000).Wait();
                    this.PostStartFUS_Obex();
                    this.FUSLoger("Activate Device Controller (DevicePreCheck:OBEX)", "UpdateStart", 266);
                    DeviceManagerHelper.RunDeviceController();
                }
            }
            else
            {
                this.FUSLoger("This Model Use ATCommand", "UpdateStart", 272);
                DeviceManagerHelper.StopDeviceController(true);

                this.FUSLoger("Call StartFUS", "UpdateStart", 275);
                this.StartFUS(UPDATE_TYPE.UTYPE_UPDATE, bIsPhoneNumberSave, BinaryType);
                DeviceManagerHelper.RunDeviceController();
            }

            ChangeMainWindowEnableStatusAwait(false);
        }

        private bool CheckBnRSupport(UPDATE_BINARY_TYPE BinaryType, string strModelName)
        {
            int ret = 0;

            if (((int)BinaryType == 0 &&
                 FUSPipeService.ContinueBackupFlgFromWeb_Exported())
                ||
                (!FUSPipeService.IsNoBackupInitializeModel_Exported(strModelName) &&
                 UPDATE_BINARY_TYPE.UBTYPE_FUS_FACTORYBINARY == BinaryType && GetDeviceConneted() &&
                 !DeviceManagerHelper.IsFUSOnlyDevice()))
            {
                ret = FUSPipeService.ShowCheckBackupView_Exported(BinaryType);
                if (ret == 0)
                {
                    this.FUSLoger("choose 0", "CheckBnRSupport", 300);

                    if (!this.BNRProcess(BinaryType))
                    {
                        ChangeMainWindowEnableStatusAwait(false);
                        return false;
                    }
                }
                else if (ret == 1)
                {
                    this.FUSLoger("choose 1", "CheckBnRSupport", 310);
                }
                else
                {
                    this.FUSLoger($"choose 2 or choose err : {ret}", "CheckBnRSupport", 314);

                    ChangeMainWindowEnableStatusAwait(false);
                    return false;
                }
            }

            return true;
        }

        private bool UpdateStart_MemoryCheck(string strDeviceID, DeviceInfo deviceInfo, string strModelName)
        {
            if (FUSPipeService.IsUseATCommandForKies3(strModelName) == false)
            {
                if (!CheckObecCommandResponse(strDeviceID))
                {
                    ChangeMainWindowEnableStatusAwait(false);
                    return false;
                }

                if (deviceInfo.Platform.ToUpper() == "TIZEN")
                {
                    this.FUSLoger("Call FUSTizenODECheck()", "UpdateStart_MemoryCheck", 336);
                    if (!this.FUSTizenOdeCheck())
                    {
                        ChangeMainWindowEnableStatusAwait(false);
                        return false;
                    }
                }
            }
            else
            {
                if (m_fInfo.m_nMemSizeCheck > 0)
                {
                    if (FUSPipeService.IsSupportSSPMemoryCheck_Exported())
                    {
                        DeviceMemoryInfo deviceMemoryInfo = new DeviceMemoryInfo();

                        DeviceManagerHelper.GetDeviceMemoryInfo((IntPtr arg) =>
                        {
                            deviceMemoryInfo = Marshal.PtrToStructure<DeviceMemoryInfo>(arg);
                        });

                        ulong deviceInternalFreeSize = deviceMemoryInfo.InternalFreeSize;

                        if (!FUSPipeService.SSPMemSizeCheck_Exported(m_fInfo.m_nMemSizeCheck, deviceInternalFreeSize))
                        {
                            ChangeMainWindowEnableStatusAwait(false);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void FUS_EnterFUSModeJobEnd_Process(DeviceJobArgs args, ObexCommand ocTemp)
        {
            if (ocTemp._bShowResponsePopup)
            {
                string resPopup = "Enter Fus Mode : Check Device";
                _callback.Invoke(FUSTypesForUI.FUS_OBEXTEST_RESPONSE, resPopup);
                return;
            }

            if (DeviceJobError.Busy == args.ErrorCode)
            {
                this.FUSLoger("FUS_ENTER_FUS_MODE Response : BUSY", "FUS_EnterFUSModeJobEnd_Process", 381);

                OBEX_COMMAND obexCm = TransferObexCommand(ocTemp._enObexEnum);

                if (ocTemp._nTryCount < 3)
                {
                    Task.Delay(3000).Wait();

                    this.FUSLoger("Obex Command Retry : FUS_ENTER_FUS_MODE", "FUS_EnterFUSModeJobEnd_Process", 387);

                    this.SendObexCommand(obexCm, ocTemp._nTryCount + 1);
                    return;
                }

                this.FUSLoger("Obex Command Fail : FUS_ENTER_FUS_MODE (Not Support Device?)", "FUS_EnterFUSModeJobEnd_Process", 392);
                FUSPipeService.SendSignalEnterFusObexFail_Exported();
            }
            else
            {
                FUSLoger("Deactivate Device Controller (OnDeviceJobEvent)", "FUS_EnterFUSModeJobEnd_Process", 398);
            }
        }

        public bool GetDeviceConneted()
        {
            return m_bDeviceConnected;
        }

        public void SetDeviceConnected(bool isConnected)
        {
            lock (connectionLock)
            {
                m_bDeviceConnected = isConnected;
            }
        }
    }
}
