/*
 * Declares native entry points for general services: zip handling, app settings, logging, network
 * checks, notices, preference settings and the default folder. The callback delegates are Cdecl. A
 * callback the library stores, such as the zip handler, must be kept referenced for as long as it
 * stays registered. String results marked BStr are copied into managed strings and then freed by
 * the marshaller. String arguments travel as null-terminated UTF-16.
 */
using System.Runtime.InteropServices;

using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Core.Helpers
{
    internal class EtcHelper
    {
        /// <summary>
        /// The handler's bool result goes back to native code as a 4-byte BOOL, and the nint
        /// argument is raw memory whose layout depends on the request type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool OnZipUnzipCallback(ZipUnzipRequest type, nint arg);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitEtcSupporter")]
        internal static extern void InitEtcSupporter();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StopEtcSupporter")]
        internal static extern void StopEtcSupporter();

        /// <summary>
        /// Stores the handler natively, so the delegate must be held in a managed field while zip
        /// requests can still arrive.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RegisterExternalZipHandler")]
        internal static extern void RegisterExternalZipHandler(OnZipUnzipCallback handler);

        /// <summary>
        /// Receives a setting type and a raw result pointer to be read with Marshal.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnLoadSettingCallback(int type, nint result);

        /// <summary>
        /// The callback answers later LoadAppSetting requests, so keep it referenced after this
        /// call.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitAppSettings")]
        internal static extern void InitAppSettings(OnLoadSettingCallback callback);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "LoadAppSetting")]
        internal static extern void LoadAppSetting(int type);

        /// <summary>
        /// The level is passed as a plain int; its scale is defined on the native side.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SendLogMessage")]
        internal static extern void SendLogMessage(int logLevel, [MarshalAs(UnmanagedType.LPWStr)] string logMessage);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "IsNetWorkConnectionCheck")]
        internal static extern bool IsNetWorkConnectionCheck();

        /// <summary>
        /// Returns a managed copy of a native BSTR, which the marshaller frees.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetInstallPath")]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string GetInstallPath();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnLoadNoticeCallback(nint result);

        /// <summary>
        /// The bool flag marshals as a 4-byte BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetNotice")]
        internal static extern void GetNotice(OnLoadNoticeCallback callback, bool isSlient);


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnLoadPreferenceSettingCallback(nint data);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetPreferenceSetting")]
        internal static extern void GetPreferenceSetting(OnLoadPreferenceSettingCallback callback);

        // void SavePreferenceSetting(PreferenceSettingInterop* setting);
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SavePreferenceSetting")]
        internal static extern void SavePreferenceSetting(PreferenceSettingInterop setting);

        // void SetDefaultFolder(const wchar_t* folder);
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "SetDefaultFolder")]
        internal static extern void SetDefaultFolder([MarshalAs(UnmanagedType.LPWStr)] string defaultFolder);

        // wchar_t* GetDefaultFolder();
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetDefaultFolder")]
        [return: MarshalAs(UnmanagedType.BStr)]
        internal static extern string GetDefaultFolder();
    }
}
