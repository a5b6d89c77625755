/*
 * Defines the enums the FUS code uses for log modes, factory file and support states, agent update
 * checks, backup choices, UI notifications and bottom bar status. It also declares the callback
 * delegate that carries a UI notification type with an untyped parameter.
 */
namespace SmartSwitchApp.Core.FUS
{
    public enum ENCRYT_STATE
    { 
        NONE_STATE = 0,
        PRINT_ENCRYPTED_LOG = 1,
        PRINT_DECRYPTED_LOG = 2,
    }

    public enum FACTORY_FILE_EXIST
    {
        FFEXIST_FAC_NOFILE                  =  0,
        FFEXIST_FAC_FILEEXIST               =  1
    }

    public enum FACTORY_SUPPORT
    {
        FSUPPORT_NOT_SUPPORT_FUS_SMART      =  0,
        FSUPPORT_SUPPORT_FUS_SMART          =  1,
        FSUPPORT_SUPPORT_FUS                =  2,
        FSUPPORT_SUPPORT_SMART              =  3,
        FSUPPORT_SUPPORT_EUT                =  4,

        FSUPPORT_NOT_SUPPORT_FUS_SMART_EUT  =  5,
        FSUPPORT_SUPPORT_FUS_SMART_EUT      =  6,
        FSUPPORT_SUPPORT_FUS_EUT            =  7,
        FSUPPORT_SUPPORT_SMART_EUT          =  8,
    }

    public enum AGENT_UPDATE_CHECK
    {
        AGENT_UPDATE_NOT_AVAIL,
        AGENT_UPDATE_AVAIL,
        AGENT_UPDATE_UNKNOWN
    }

    public enum CHECK_BACKUP_RESULT
    {
        /// <summary>
        /// FUSShowCheckBackupView uses this first member, value 0, as its default, so an unanswered
        /// backup check reads as continue.
        /// </summary>
        FUSBACKUP_CONTINUE_BACKUP,
        FUSBACKUP_SKIP_BACKUP,
        FUSBACKUP_CANCEL_BACKUP,
    };

    /// <summary>
    /// Members get implicit values from 0 in declaration order, so inserting one shifts the numbers
    /// of all later members.
    /// </summary>
    public enum FUSTypesForUI
    {
        FUS_AGNETUPDATE_NOTI_POPUP,
        FUS_ShowWorkingJobMessageBox,
        UM_MAINWINDOW_ACTIVE,
        FUS_BUTTON_FROM_MAIN,
        FUS_UPGRADE_NOTI_POPUP,
        FUS_RECOVERY_NOTI_POPUP,
        FUS_OTHER_TASK_NOTICE,
        FUS_INSTALL_USB_DRIVER,
        SID_TOOLS_EMERGENCY_FIRMWARE_RECOVERY,
        SID_TOOLS_FIRMWARE_UPGRADE,
        SID_TITLE_BTN_PRIVACY_NOTICE,
        SID_TOOLS_USB_DRIVER_REINSTALL,
        UM_BACKUP_FOR_DEVICE_INIT,
        FUS_REQUEST_TO_CLOSE_MAINWINDOW,
        FUS_OBEXTEST_RESPONSE,
    }
    public enum BOTTOM_UI_STATUS
    {
        BOTTOMUI_None,
        BOTTOMUI_DEFAULT, 
        BOTTOMUI_FUSUPDATE,
        BOTTOMUI_FUSAGENTUPDATE,
        BOTTOMUI_FUSDOWNGRADE
    }

    /// <summary>
    /// The parameter is an object, so each receiver must know which type goes with which
    /// FUSTypesForUI value.
    /// </summary>
    public delegate void FUSUICallBack(FUSTypesForUI type, object parameter);
}
