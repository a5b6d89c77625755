/*
 * Defines two plain data holders for the firmware-update feature. One carries the result of an
 * update check for a connected device. The other carries a pre-download entry shown in the UI.
 * Neither has any behavior beyond construction, and all of their fields are public and are filled
 * in by other code. The constructors set every string to empty rather than null, so callers can
 * display or compare fields without checking for null first.
 */
using System;
using Microsoft.Win32;
using SmartSwitchApp.Core.Models.FUS;
using Newtonsoft.Json;
using SmartSwitchApp.Core.Utils;

namespace SmartSwitchApp.Core.FUS
{
    /// <summary>
    /// Every field gets a defined value in the constructor, so an instance that is never filled
    /// reads as a device with nothing on offer.
    /// </summary>
    public class FUS_UPDATE_INFO
    {
        public string m_strLatestDisplayVersion;        // Display Latest Version
        public string m_strCurrentDisplayVersion;        // Display Current Version
        public bool m_bIsAlarmNotify;            // 업데이트 가능 여부
        public int m_nErrorCode;                // 리턴 확인.
        public string m_strDisplayModelName;		// 화면에 출력하는 Model Name.
        public FACTORY_SUPPORT m_factorySupport;		// FUS 펌웨어 지원 여부.
        public FACTORY_FILE_EXIST m_factoryFileExist;    // 팩토리 펌웨어 여부.
        public ROOTING_SUPPORT m_rootingSupport;		// Rooting 진행 여부.
        public bool m_bIsOSMRSupport;		// OSMR 지원 여부.
        public string m_strButtonType;		// OSMR Device Type
        public string m_strMRLatestDisplayVersion;		// OSMR Fw Version.
        public string m_strCurrentOSVersion;        // Display Current Version Info
        public string m_strLatestOSVersion;        // OSMR Surpport Latest OS Version
        public OBEX_SUPPORT m_SupportObex;
        public int m_nMemSizeCheck;				// Memory를 Update하기 위해 Free Space가 부족한 경우 확인 필요.
        public string m_strMemAnnounce;			// Memory가 부족한 경우 확인 필요.
        public int m_nBinarySize;					// Firmware Binary Size
        public string m_strDescriptionString;		// Descrition을 Return한다.
        public string m_strMRDescriptionString;	//OSMR Description
        public bool m_bRollback;					//Enable RollBack  

        /// <summary>
        /// The defaults are no alarm, factory FUS not supported, no factory file, rooting check
        /// skipped, OSMR and OBEX unsupported, and all sizes zero.
        /// </summary>
        public FUS_UPDATE_INFO()
        {
            m_strLatestDisplayVersion = "";
            m_strCurrentDisplayVersion = "";
            m_bIsAlarmNotify = false;
            m_nErrorCode = 255;
            m_strDisplayModelName = "";
            m_factorySupport = FACTORY_SUPPORT.FSUPPORT_NOT_SUPPORT_FUS_SMART;
            m_factoryFileExist = FACTORY_FILE_EXIST.FFEXIST_FAC_NOFILE;
            m_rootingSupport = ROOTING_SUPPORT.ROOTING_CHECK_SKIP;
            m_bIsOSMRSupport = false;
            m_strButtonType = "";
            m_strMRLatestDisplayVersion = "";
            m_strCurrentOSVersion = "";
            m_strLatestOSVersion = "";
            m_SupportObex = OBEX_SUPPORT.OBEX_NOTSUPPORTDEVICE;
            m_nMemSizeCheck = 0;
            m_strMemAnnounce = "";
            m_nBinarySize = 0;
            m_strDescriptionString = "";
            m_strMRDescriptionString = "";
            m_bRollback = false;
        }
    }

    /// <summary>
    /// UI-side copy of a pre-download record, plus a selection flag that neither constructor takes
    /// from any source.
    /// </summary>
    public class PredownloadUIInfo
    {
        /// <summary>
        /// Selection state for the UI; both constructors start it at false.
        /// </summary>
        public bool m_bSelected;
        public string m_strRegKeyPath;
        public string m_strModelName;
        public string m_strPredownloadPath;
        public bool m_bPredownloadCompleted;
        public bool m_bPredownloadEnable;
        public string m_strProductCode;
        public string m_strVersion;

        public PredownloadUIInfo()
        {
            m_bSelected = false;
            m_strRegKeyPath = "";
            m_strModelName = "";
            m_strPredownloadPath = "";
            m_bPredownloadEnable = false;
            m_bPredownloadCompleted = false;
            m_strProductCode = "";
            m_strVersion = "";
        }

        /// <summary>
        /// Copies each field from the given record but always starts unselected. info must not be
        /// null, because its fields are read directly. The copied strings are shared references,
        /// which is harmless since strings are immutable.
        /// </summary>
        public PredownloadUIInfo(PredownloadInfo info)
        {
            m_bSelected = false;
            m_strRegKeyPath = info.m_strRegKeyPath;
            m_strModelName = info.m_strModelName;
            m_strPredownloadPath = info.m_strPredownloadPath;
            m_bPredownloadEnable = info.m_bPredownloadEnable;
            m_bPredownloadCompleted = info.m_bPredownloadCompleted;
            m_strProductCode = info.m_strProductCode;
            m_strVersion = info.m_strVersion;
        }
    }
}
