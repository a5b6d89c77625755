/*
 * Asks the other process whether a device has an update. The request embeds a snapshot of the
 * DeviceInfo, including one entry per file-system volume. The reply's "fus_update_info" object is
 * copied field by field into an update-info object that the constructor creates. A caller waits on
 * the shared event, which UpdateResult sets whether or not parsing succeeded, and then reads the
 * filled object through GetFUSUpdateInfo.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSCheckDeviceUpdate : FUSAbstractCommand
    {
        private DeviceInfo? _deviceInfo;

        /// <summary>
        /// Created up front, so GetFUSUpdateInfo returns an object with default values even when
        /// the reply was empty, failed to parse or lacked the "fus_update_info" key.
        /// </summary>
        private FUS_UPDATE_INFO? _fus_updateInfo;

        public FUSCheckDeviceUpdate(DeviceInfo deviceInfo, ref AutoResetEvent waitEvent) : base("FUSCheckDeviceUpdate", ref waitEvent)
        {
            _deviceInfo = deviceInfo;
            _fus_updateInfo = new FUS_UPDATE_INFO();
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();


            // The device fields go into a nested "device_info" object next to the "command" name
            // that CreateCommandJObject set, rather than at the top level.
            JObject jObject_device = new JObject();

            // These key names are what the receiving side reads. Note that UserFriendlyDisplayName
            // is sent under the shorter key "UserFriendlyName".
            jObject_device.Add("ModelName", _deviceInfo.ModelName);
            jObject_device.Add("BaseModel", _deviceInfo.BaseModel);
            jObject_device.Add("MarketingName", _deviceInfo.MarketingName);
            jObject_device.Add("DeviceInstancePath", _deviceInfo.DeviceInstancePath);
            jObject_device.Add("DeviceID", _deviceInfo.DeviceID);
            jObject_device.Add("ProductCode", _deviceInfo.ProductCode);
            jObject_device.Add("Platform", _deviceInfo.Platform);
            jObject_device.Add("Version", _deviceInfo.Version);
            jObject_device.Add("HiddenVersion", _deviceInfo.HiddenVersion);
            jObject_device.Add("PhoneNumber", _deviceInfo.PhoneNumber);
            jObject_device.Add("UserFriendlyName", _deviceInfo.UserFriendlyDisplayName);
            jObject_device.Add("IMEI", _deviceInfo.IMEI);
            jObject_device.Add("MNC", _deviceInfo.MNC);
            jObject_device.Add("MCC", _deviceInfo.MCC);
            jObject_device.Add("SerialNumber", _deviceInfo.SerialNumber);
            jObject_device.Add("Con", _deviceInfo.Con);
            jObject_device.Add("Lock", _deviceInfo.Lock);
            jObject_device.Add("Limit", _deviceInfo.Limit);
            jObject_device.Add("SDP", _deviceInfo.SDP);
            jObject_device.Add("HVid", _deviceInfo.HVid);
            jObject_device.Add("User", _deviceInfo.User);
            jObject_device.Add("KnoxCustomToolkitUpdate", _deviceInfo.KnoxCustomToolkitUpdate);
            jObject_device.Add("CountryCode", _deviceInfo.CountryCode);
            jObject_device.Add("ActivatedID", _deviceInfo.ActivatedID);
            jObject_device.Add("USBVersion", _deviceInfo.USBVersion);
            jObject_device.Add("BatteryLevel", _deviceInfo.BatteryLevel);
            jObject_device.Add("Voltage", _deviceInfo.Voltage);
            jObject_device.Add("RootingCheck", _deviceInfo.RootingCheck);
            // Built even when the device has no volume list, so a null arrDeviceFileSystemInfo is
            // sent as an empty "DeviceFileSystemInfos" array instead of being left out.
            JArray jArray_device_file = new JArray();
            if (_deviceInfo.arrDeviceFileSystemInfo != null)
            {
                foreach (var fileInfo in _deviceInfo.arrDeviceFileSystemInfo)
                {
                    // One object per volume, in the order the device info holds them.
                    JObject jObject_file = new JObject();
                    jObject_file.Add("VolumeName", fileInfo.volumeName);
                    jObject_file.Add("Size", fileInfo.Size);
                    jObject_file.Add("Used", fileInfo.Used);
                    jObject_file.Add("Free", fileInfo.Free);
                    jObject_file.Add("BlockSize", fileInfo.BlockSize);

                    jArray_device_file.Add(jObject_file);
                }
            }
            jObject_device.Add("DeviceFileSystemInfos", jArray_device_file);

            jObject.Add("device_info", jObject_device);

            return jObject.ToString();
        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // The "as" cast yields null when the key is missing or is not an object. In
                    // that case the update info keeps its defaults, but _commandResult has already
                    // been set by CreatedResultJObject.
                    JObject? fus_updateInfo = jObject["fus_update_info"] as JObject;

                    if (fus_updateInfo != null)
                    {
                        // The fields are assigned in sequence. A missing key or a value of the
                        // wrong type throws partway through, which leaves the earlier fields
                        // updated and the later ones at their previous values.
                        _fus_updateInfo.m_nErrorCode = (int)fus_updateInfo["ErrorCode"];
                        _fus_updateInfo.m_strCurrentOSVersion = fus_updateInfo["CurrentOSVer"].ToString();
                        _fus_updateInfo.m_strLatestOSVersion = fus_updateInfo["LatestOSVer"].ToString();
                        _fus_updateInfo.m_strCurrentDisplayVersion = fus_updateInfo["CurrentDisplayVer"].ToString();
                        _fus_updateInfo.m_strLatestDisplayVersion = fus_updateInfo["LatestDisplayVer"].ToString();
                        _fus_updateInfo.m_strDisplayModelName = fus_updateInfo["DisplayModelName"].ToString();
                        _fus_updateInfo.m_bIsOSMRSupport = (bool)fus_updateInfo["IsOSMRSupport"];
                        _fus_updateInfo.m_bIsAlarmNotify = (bool)fus_updateInfo["IsAlarmNotify"];
                        // Each integer is cast straight to its enum type, with no check that the
                        // number is a defined member.
                        _fus_updateInfo.m_factorySupport = (FACTORY_SUPPORT)(int)fus_updateInfo["FactorySupport"];
                        _fus_updateInfo.m_factoryFileExist = (FACTORY_FILE_EXIST)(int)fus_updateInfo["FactoryFileExist"];
                        _fus_updateInfo.m_SupportObex = (OBEX_SUPPORT)(int)fus_updateInfo["SupportObex"];
                        _fus_updateInfo.m_rootingSupport = (ROOTING_SUPPORT)(int)fus_updateInfo["RootingSupport"];
                        _fus_updateInfo.m_nMemSizeCheck = (int)fus_updateInfo["MemSizeCheck"];
                        _fus_updateInfo.m_nBinarySize = (int)fus_updateInfo["BinarySize"];
                        _fus_updateInfo.m_strButtonType = fus_updateInfo["StrButtonType"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            // Set after the try block, so the waiting thread resumes even when the reply was empty
            // or parsing threw.
            _waitEvent.Set();
        }

        /// <summary>
        /// Returns the stored object itself, which UpdateResult fills in place. Read it after the
        /// event has been set.
        /// </summary>
        public FUS_UPDATE_INFO GetFUSUpdateInfo()
        {
            return _fus_updateInfo;
        }
    }
}
