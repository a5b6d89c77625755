/*
 * Builds the text shown on the device-information page for the connected device. Initialize reads
 * the device name and a memory snapshot from the device manager and looks for a cached device
 * image on disk. UpdateDeviceInformation then asks the firmware-update service for the device's
 * update status. It turns that status, the model name, the platform version and the memory figures
 * into localized display strings. UpdateDeviceInformation reads DeviceMemoryInfo, so Initialize
 * must have stored a non-null snapshot first. Every display property has a private setter, so only
 * this class changes them.
 */
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services.Interfaces;
using System;
using System.Linq;
using System.IO;
using Windows.ApplicationModel.Core;
using SmartSwitchApp.Services;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Models;
using SmartSwitchApp.Core.Services;
using Microsoft.Windows.ApplicationModel.Resources;
using SmartSwitchApp.Core.Models.Device;

namespace SmartSwitchApp.ViewModels
{
    public class DeviceInformationShellPageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IFUSService _fusService;

        /// <summary>
        /// Snapshot from GetDeviceMemoryInfo, taken in Initialize; UpdateDeviceInformation only
        /// formats it and never fetches a new one.
        /// </summary>
        private DeviceMemoryInfo _deviceMemoryInfo;

        private string _deviceInfoDeviceName;
        private string _deviceImagePath;
        private bool _isExistdeviceImagePath;
        private string _deviceInfoFUSCheckInfo; //펌웨어 업데이트 체크 바인딩
        private string _deviceInfoModelName;
        private string _deviceInfoAndroidVersion;
        private string _deviceInfoIntMemoryInfo;
        private string _deviceInfoExtMemoryInfo;
        private bool _hasExternalMemory;
        private string _confirmButtonText;

        public DeviceInformationShellPageViewModel(INavigationService navigationService, IDeviceManager deviceManager, IFUSService fusService)
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _fusService = fusService;

            InitializeBase();
        }
        protected override void Initialize()
        {
            DeviceInfoDeviceName = _deviceManager.GetDeviceName();
            DeviceMemoryInfo = _deviceManager.GetDeviceMemoryInfo();              

            // Reset before the file check, so a true left from an earlier run can't stay set when
            // the image is gone.
            IsExistdeviceImagePath = false;
            // The path is the roaming application-data folder, then a fixed vendor subfolder, then
            // the model name, then DeviceImage.png; e.g. model name M1 ends in
            // Devices\M1\DeviceImage.png. The model name is inserted unchanged.
            DeviceImagePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                               @"ExampleVendor\Smart Switch PC\Devices") + @"\" + _deviceManager.DeviceInfo.ModelName + @"\DeviceImage.png";

            // The flag, not the path, tells the view whether an image can be shown; the path is
            // stored even when the file is absent.
            if (File.Exists(DeviceImagePath))
                IsExistdeviceImagePath = true;
        }
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        #region Update Device Information
        /// <summary>
        /// Picks one localized sentence for the firmware line from the update status and the
        /// details the service filled in. Only the status and, for a supported update, the error
        /// code choose the message; both version fragments are computed first whichever branch
        /// runs.
        /// </summary>
        private string GetFWVersionDescription(DeviceInfo deviceInfo, FUS_Staus status, FUS_UPDATE_INFO info)
        {
            string resultValue = string.Empty;
            // Keeps only the last three characters of the product code: e.g. ABCDEFXYZ becomes
            // XYZ, while a code of three characters or fewer is used whole.
            String latestCSCCode = deviceInfo.ProductCode.Clone() as string;
            if (latestCSCCode != null && latestCSCCode.Length > 3)            
               latestCSCCode = latestCSCCode.Substring(latestCSCCode.Length - 3);
            
            // The last segment after '/' of the hidden version is used, and only its last three
            // characters are kept; segments of three characters or fewer are used whole.
            string latestPDAVersion = deviceInfo.HiddenVersion.Split('/').LastOrDefault();
            if(latestPDAVersion != null && latestPDAVersion.Length > 3)
                latestPDAVersion = latestPDAVersion.Substring(latestPDAVersion.Length - 3);

            // An update is offered: the text starts as the next-version message with the trimmed
            // version, followed by the trimmed code in parentheses, e.g. ending in (XYZ). The
            // switch below replaces it entirely for three error codes; any other code keeps the
            // version text.
            if (status == FUS_Staus.FUS_SUPPORT_UPDATE)
            {
                resultValue = string.Format(ResourceExtensions.GetLocalized("MSG_DeviceNextVersion"), latestPDAVersion) + "(" + latestCSCCode + ")";

                switch((FUS_RESULT_CODE)info.m_nErrorCode)
                {
                    case FUS_RESULT_CODE.OverDownloadCount:
                        resultValue = ResourceExtensions.GetLocalized("MSG_FWU_OverDownloadCount");
                        break;
                    case FUS_RESULT_CODE.LimitBinary:
                        resultValue = ResourceExtensions.GetLocalized("MSG_FWU_LimitBinary");
                        break;
                    case FUS_RESULT_CODE.LimitFusService:
                        resultValue = ResourceExtensions.GetLocalized("FUS_MSG_Upgrade_Later");
                        break;
                }

            }
            else if (status == FUS_Staus.FUS_NOTSUPPORT_UPDATE)
            {
                // No update is possible: the rollback flag picks the downgrade message, otherwise
                // a fixed description is used; neither includes the version or code.
                if (info.m_bRollback)
                {
                    //Need to roll back
                    resultValue = ResourceExtensions.GetLocalized("MSG_NeedDowngrade2");
                }
                else
                    resultValue = ResourceExtensions.GetLocalized("MSG_FWU_Info_VersionDesc4");
            }
            else
            {
                // Any other status shows the current-version message, built from the same trimmed
                // values.
                resultValue = string.Format(ResourceExtensions.GetLocalized("MSG_DeviceCurrentVersion"), latestPDAVersion) + "(" + latestCSCCode + ")";
            }

            return resultValue;
        }

        /// <summary>
        /// Refreshes every bound string in one pass and must run after Initialize. Memory lines
        /// show used/total, where used is total minus free; e.g. a total of 64 GB with 16 GB free
        /// gives 48 GB used, passed through the size converter.
        /// </summary>
        public void UpdateDeviceInformation()
        {
            // A fresh instance goes in by ref for the service to fill, so nothing from an earlier
            // call carries over into the description.
            FUS_UPDATE_INFO info = new FUS_UPDATE_INFO();
            FUS_Staus status = _fusService.GetDeviceUpdateAvailable(ref info);
            DeviceInfoFUSCheckInfo = GetFWVersionDescription(_deviceManager.DeviceInfo, status, info);

            //model name
            DeviceInfoModelName = ResourceExtensions.GetLocalized("MNU_ModelName") + " : " + _deviceManager.DeviceInfo.ModelName;
            
            //android version
            DeviceInfoAndroidVersion =  string.Format(ResourceExtensions.GetLocalized("MSG_AndroidVersion"), ResourceExtensions.GetLocalized("MSG_Android")) + " : " + DeviceMemoryInfo.PlatformVersion;

            //internal memory
            DeviceInfoIntMemoryInfo =  ResourceExtensions.GetLocalized("MNU_InternalMemory") + " : " + SizeInBytesToHumanReadableConverter.Convert(DeviceMemoryInfo.MemoryInternalToTal - DeviceMemoryInfo.InternalFreeSize)
                                                                   + "/" + SizeInBytesToHumanReadableConverter.Convert(DeviceMemoryInfo.MemoryInternalToTal);

            //external memory
            DeviceInfoExtMemoryInfo =  ResourceExtensions.GetLocalized("MNU_ExternalStorage") + " : " + SizeInBytesToHumanReadableConverter.Convert(DeviceMemoryInfo.MemoryExternalTotal - DeviceMemoryInfo.ExternalFreeSize)
                                                                         + "/" + SizeInBytesToHumanReadableConverter.Convert(DeviceMemoryInfo.MemoryExternalTotal);
            
            // The external-memory string above is built whatever this returns; this flag alone
            // decides whether the view shows it.
            HasExternalMemory = _deviceManager.IsExternalMemoryExist(); //External Memory Check

            ConfirmButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");// "Confirm" Button Show
        }
        #endregion

        #region Get Set
        /// <summary>
        /// Read by UpdateDeviceInformation for the platform version and all four memory figures.
        /// </summary>
        public DeviceMemoryInfo DeviceMemoryInfo
        {
            get => _deviceMemoryInfo;
            private set => SetProperty(ref _deviceMemoryInfo, value);
        }

        public string DeviceInfoDeviceName
        {
            get => _deviceInfoDeviceName;
            private set => SetProperty(ref _deviceInfoDeviceName, value);
        }

        public string DeviceImagePath
        {
            get => _deviceImagePath;
            private set => SetProperty(ref _deviceImagePath, value);
        }

        public bool IsExistdeviceImagePath
        {
            get => _isExistdeviceImagePath;
            private set => SetProperty(ref _isExistdeviceImagePath, value);
        }

        public string DeviceInfoFUSCheckInfo
        {
            get => _deviceInfoFUSCheckInfo;
            private set => SetProperty(ref _deviceInfoFUSCheckInfo, value);
        }
        
        public string DeviceInfoModelName
        {
            get => _deviceInfoModelName;
            private set => SetProperty(ref _deviceInfoModelName, value);
        }

        public string DeviceInfoAndroidVersion
        {
            get => _deviceInfoAndroidVersion;
            private set => SetProperty(ref _deviceInfoAndroidVersion, value);
        }

        public string DeviceInfoIntMemoryInfo
        {
            get => _deviceInfoIntMemoryInfo;
            private set => SetProperty(ref _deviceInfoIntMemoryInfo, value);
        }

        public string DeviceInfoExtMemoryInfo
        {
            get => _deviceInfoExtMemoryInfo;
            private set => SetProperty(ref _deviceInfoExtMemoryInfo, value);
        }

        public bool HasExternalMemory
        {
            get => _hasExternalMemory;
            private set => SetProperty(ref _hasExternalMemory, value);
        }

        public string ConfirmButtonText
        {
            get => _confirmButtonText;
            private set => SetProperty(ref _confirmButtonText, value);
        }
        #endregion
    }
}
