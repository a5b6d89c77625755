/*
 * Holds a managed copy of one device's details, built either empty or from the DeviceInfoWrapper
 * the native library passes with device events. The wrapper constructor copies each field as given
 * and then walks a native array of file-system structs into an observable list. That walk happens
 * only when the model name is non-empty. The parameterless constructor sets every string to "" and
 * both numbers to 0, so its values are never null.
 */
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using SmartSwitchApp.Core.Helpers;

namespace SmartSwitchApp.Core.Models.Device
{
    public class DeviceInfo
    {
        /// <summary>
        /// All public mutable fields; nothing is validated or kept in sync after construction.
        /// </summary>
        public string ModelName, BaseModel, MarketingName, DeviceInstancePath, DeviceID, UserFriendlyDisplayName, ProductCode, Platform, Version, HiddenVersion, PhoneNumber, IMEI, MNC, MCC, SerialNumber, Con, Lock, Limit, SDP, HVid, User, KnoxCustomToolkitUpdate, CountryCode, ActivatedID, USBVersion;
        public uint BatteryLevel, Voltage;
        public string RootingCheck;
        /// <summary>
        /// Filled once at construction; later changes are raised to bound views through the
        /// collection's change events.
        /// </summary>
        public ObservableCollection<DeviceFileSystemInfo> arrDeviceFileSystemInfo;

        public DeviceInfo()
        {
            ModelName = BaseModel = MarketingName = DeviceInstancePath = DeviceID = UserFriendlyDisplayName = ProductCode = Platform = Version = HiddenVersion = PhoneNumber = IMEI = MCC = MNC = SerialNumber = Con = Lock = Limit = SDP = HVid = User = KnoxCustomToolkitUpdate = CountryCode = ActivatedID = USBVersion = "";
            BatteryLevel = Voltage = 0;
            RootingCheck = "";
            arrDeviceFileSystemInfo = new ObservableCollection<DeviceFileSystemInfo>();
        }

        public DeviceInfo(DeviceInfoWrapper wrapper)
        {
            ModelName = wrapper.ModelName;
            BaseModel = wrapper.BaseModel;
            MarketingName = wrapper.MarketingName;
            DeviceInstancePath = wrapper.DeviceInstancePath;
            DeviceID = wrapper.DeviceID;
            UserFriendlyDisplayName = wrapper.UserFriendlyDisplayName;
            ProductCode = wrapper.ProductCode;
            Platform = wrapper.Platform;
            Version = wrapper.Version;
            HiddenVersion = wrapper.HiddenVersion;
            PhoneNumber = wrapper.PhoneNumber;
            IMEI = wrapper.IMEI;
            MCC = wrapper.MCC;
            MNC = wrapper.MNC;
            SerialNumber = wrapper.SerialNumber;
            Con = wrapper.Con;
            Lock = wrapper.Lock;
            Limit = wrapper.Limit;
            SDP = wrapper.SDP;
            HVid = wrapper.HVid;
            User = wrapper.User;
            KnoxCustomToolkitUpdate = wrapper.KnoxCustomToolkitUpdate;
            CountryCode = wrapper.CountryCode;
            ActivatedID = wrapper.ActivatedID;
            USBVersion = wrapper.USBVersion;
            BatteryLevel = wrapper.BatteryLevel;
            Voltage = wrapper.Voltage;
            RootingCheck = wrapper.RootingCheck;
            arrDeviceFileSystemInfo = new ObservableCollection<DeviceFileSystemInfo>();

            // An empty model name skips the walk, so the list stays empty even when the wrapper
            // reports a non-zero count.
            if (ModelName.Length > 0)
            {
                int count = wrapper.nDeviceFileSystemInfos;
                // The stride equals the marshalled struct size. Example: with a 24-byte struct and
                // a count of 3, elements are read at offsets 0, 24 and 48 from the native pointer.
                int readSize = Marshal.SizeOf<DeviceFileSystemInfo>();
                for (int i = 0; i < count; ++i)
                {
                    // Each element is copied out of native memory; the pointer and count must
                    // describe a valid array while this constructor runs.
                    DeviceFileSystemInfo fileSystemInfo = Marshal.PtrToStructure<DeviceFileSystemInfo>(IntPtr.Add(wrapper.arrDeviceFileSystemInfo, i * readSize));
                    arrDeviceFileSystemInfo?.Add(fileSystemInfo);
                }
            }
        }
    }
}
