/*
 * Request kinds numbered by position, FUS_INSTALL_USB_DRIVER 0 through FUS_DEVICE_INFO 9.
 */
namespace SmartSwitchApp.Core.Models;

public enum FUSRequestTypes
{
    FUS_INSTALL_USB_DRIVER,
    FUS_BACKUP_FOR_DEVICE_INIT,
    FUS_BNR_POPUP,
    FUS_BNR_POPUP_MUST_RESTORE,
    FUS_OTHER_TASK_NOTICE,
    FUS_MAINWINDOW_ACTIVE,
    FUS_SHOWWORINGJOB_MESSAGE,
    FUS_OBEXTEST_RESPONSE,
    FUS_TIZEN_ODE_POPUP,
    FUS_DEVICE_INFO
}
