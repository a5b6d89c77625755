/*
 * Declares the managed entry points into the native library for device detection, control, jobs
 * and queries, plus the Cdecl callback types the library uses to report back. Device status events
 * carry a DeviceInfoWrapper struct that the marshaller copies into managed memory for each call.
 * The DeviceInfo model then turns that copy into managed strings and a file-system list. Delegates
 * passed to registration calls must be held in managed fields while the library may still use
 * them. Otherwise the garbage collector can reclaim them and a later native callback would fail.
 */
using System.Runtime.InteropServices;

using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Core.Helpers
{
    internal class DeviceManagerHelper
    {
        /// <summary>
        /// The wrapper struct arrives by value; the trailing int takes no part in the data and
        /// keeps the native signature shape.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnDeviceStatus(DeviceEvent status, DeviceInfoWrapper deviceInfo, int dummy);

        /// <summary>
        /// Receives a single raw pointer that the handler must read with Marshal.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnDeviceMemoryRequestCallback(nint arg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnDeviceRequestCallback(int type, nint arg);

        /// <summary>
        /// The job arguments struct is marshalled by value for each callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnDeviceJobEventCallback(DeviceJobArgs args);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void OnDeviceStateCallback(nint info, int state);

        /// <summary>
        /// Keep the status delegate referenced for as long as the manager runs.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "InitDeviceManager")]
        internal static extern void InitDeviceManager(OnDeviceStatus deviceStatus);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StopDeviceManager")]
        internal static extern void StopDeviceManager();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "ReconnectDevice")]
        internal static extern void ReconnectDevice();

        /// <summary>
        /// The bool return is read as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "IsExternalMemoryExist")]
        internal static extern bool IsExternalMemoryExist();

        //
        // DeviceController
        //

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetDeviceStatus")]
        internal static extern DeviceEvent GetDeviceStatus();

        /// <summary>
        /// The flag marshals as a 4-byte BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "StopDeviceController")]
        internal static extern void StopDeviceController(bool bDeviceClose);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RunDeviceController")]
        internal static extern void RunDeviceController();

        /// <summary>
        /// The callback gets a type code and a raw pointer, and must stay referenced until the
        /// library has called it.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetDeviceInfo")]
        internal static extern void GetDeviceInfo(OnDeviceRequestCallback callback);

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetDeviceMemoryInfo")]
        internal static extern void GetDeviceMemoryInfo(OnDeviceMemoryRequestCallback callback);

        //
        // DeviceJobManager
        // 
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RegisterDeviceJobHandler")]
        internal static extern void RegisterDeviceJobHandler(OnDeviceJobEventCallback handler);

        /// <summary>
        /// The device id goes in as UTF-16, and the int result is returned unchanged.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "RunFUSDeviceJob")]
        internal static extern int RunFUSDeviceJob(int commandType, [MarshalAs(UnmanagedType.LPWStr)] string deviceID);

        //
        // DeviceInfo
        //

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetConnectedDeviceInfo")]
        internal static extern void GetConnectedDeviceInfo(OnDeviceStateCallback callback);

        /// <summary>
        /// These two queries return raw ints rather than bools, so callers compare them to values
        /// defined on the native side.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "GetCurrentDeviceJob")]
        internal static extern int GetCurrentDeviceJob();

        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "IsExistWaitingTask")]
        internal static extern int IsExistWaitingTask();

        /// <summary>
        /// Read as a 4-byte BOOL.
        /// </summary>
        [DllImport("ExternalReferences/libSmartSwitch.dll", EntryPoint = "IsFUSOnlyDevice")]
        internal static extern bool IsFUSOnlyDevice();
    }

}
