/*
 * Declares the integer codes shared by the firmware update feature: result codes, menu choices,
 * update status, device check commands, support flags, and binary and update kinds. Several enums
 * start at a value other than zero or skip ranges. Code that converts to or from raw integers must
 * therefore use the explicit values below rather than a member's position.
 */
namespace SmartSwitchApp.Core.FUS
{
    /// <summary>
    /// Numbering runs 0 to 10, then jumps to 20 and counts on from there. InvalidXMLResponse lands
    /// on 28, so the explicit 29 on NoInitialized matches the implicit next value, and
    /// MacAddressFailAuthencation ends at 36. Values 11 through 19 name no member.
    /// </summary>
    public enum FUS_RESULT_CODE
    {
        NoError = 0,
        NotSupportFirmware,
        Blocking,
        IsSameVersion,
        NetworkError,
        ServerError,
        OverDownloadCount,
        LimitBinary,
        NoErrorBada,
        LimitFusService,
        MCCFail,

        FailAuthencation = 20,
        IDFailAuthencation,
        PWFailAuthencation,
        OTPExpire,
        IPFailAuthencation,

        InvalidParameter,
        InvalidFile,
        InvalidXMLRequest,
        InvalidXMLResponse,

        NoInitialized = 29,
        DownloadCancel,
        CRCError,
        UnZipError,
        DecryptError,
        WebDownloadError,
        NotEnoughtFreeSpace,
        MacAddressFailAuthencation
    }

    public enum FUS_SELECTED_MENU
    {
        MENU_EMERGENCY_REPAIR = 0,
        MENU_INITIALIZE,
        MENU_FACTORY_UPDATE,
    }

    /// <summary>
    /// Numbering starts at 1, so default(FUS_Staus) is 0, which names no member; an uninitialized
    /// variable equals none of these.
    /// </summary>
    public enum FUS_Staus
    {
        FUS_NOTSUPPORT_UPDATE = 1,
        FUS_SUPPORT_UPDATE,
        FUS_DONTKNOW_UPDATE,
        FUS_NETWORK_ERROR,
        FUS_UNOFFICIAL_VERSION
    }

    public enum OBEX_COMMAND
    {
        OBEX_CM_NONE = 0,
        OBEX_CM_BATTERY_CHECK,
        OBEX_CM_SIZE_CHECK,
        OBEX_CM_ROOTING_CHECK,
        OBEX_CM_ENTER_FUSMODE,
        OBEX_CM_BATTERY_CHECK_MENU,
        OBEX_CM_SIZE_CHECK_MENU,
        OBEX_CM_ROOTING_CHECK_MENU,
        OBEX_CM_ENTER_FUSMODE_MENU,
        OBEX_CM_GET_ODE_STATUS,
        OBEX_CM_GET_ODE_STATUS_MENU
    }

    public enum OBEX_ODE_REQUEST
    {
        OBEX_ODE_REQUEST_CHECK_DEVICE = 0,
        OBEX_ODE_REQUEST_CHECK_PROCESS = 1,
        /// <summary>
        /// The value jumps from 1 to 100, so 2 through 99 name no member.
        /// </summary>
        OBEX_ODE_REQUEST_CHECK_NONE = 100,
    }

    public enum OBEX_SUPPORT
    {
        OBEX_NOTSUPPORTDEVICE = 0,
        OBEX_SUPPORTDEVICE = 1
    };

    public enum ODE_SUPPORT
    {
        ODE_NOTSUPPORTDEVICE = 0,
        ODE_SUPPORTDEVICE = 1,
    };

    public enum ROOTING_SUPPORT
    {
        ROOTING_CHECK_SKIP = 0,
        ROOTING_CHECK_SUPPORT = 1
    };

    public enum UPDATE_BINARY_TYPE
    {
        UBTYPE_FUS_HOMEBINARY = 0,
        UBTYPE_FUS_FACTORYBINARY,
        UBTYPE_FUS_B_TYPE_NONE,
    }

    public enum UPDATE_TYPE
    {
        UTYPE_UPDATE = 0,
        UTYPE_RECOVERY,
        UTYPE_SERVICECENTER,
        UTYPE_OTPMODE,
        UTYPE_CARRIERTESTMODE,
        UTYPE_FOOLPROOFMODE,
        UTYPE_SN_INITIALIZE,
        UTYPE_NOTHING_1,
        UTYPE_DEVICE_INITIALIZE
    }
}
