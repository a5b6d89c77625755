/*
 * Bridges app code to EtcHelper by registering delegates with it, then turning the pointer-based
 * results it hands back into managed structs and forwarding them through the public event
 * properties. Zip and unzip requests arrive the other way, as a request kind plus a pointer, and
 * are served with ZipUtil after the request struct is read from memory. Each callback delegate is
 * created once, kept in a field and passed to EtcHelper, so repeated calls to InitEtcService,
 * InitAppSettings, GetNotice and GetPreferenceSetting reuse the same instance. Handlers should be
 * set on the event properties before the matching request, since a callback with no subscriber is
 * dropped.
 */
using SmartSwitchApp.Core.Helpers;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Services
{
    public class EtcService : IEtcService, IDependencyInjection
    {
        /// <summary>
        /// Raised from OnLoadSettingCallback with the setting type and the raw result pointer,
        /// unconverted, so the handler must know which layout each type's pointer holds.
        /// </summary>
        public Action<int, IntPtr>? OnLoadSettingEvent { get; set; }
        public Action<object>? OnLoadNoticeEvent { get; set; }
        public Action<object>? OnLoadPreferenceSettingEvent { get; set; }
        public Action<object>? OnDeleteBackupFileEvent { get; set; }
        /// <summary>
        /// These fields hold the delegates passed to EtcHelper; typed as object, each is cast back
        /// to its delegate type at the call site, and keeping them here leaves them reachable after
        /// the registering call returns.
        /// </summary>
        object? OnZipUtilCallBack;
        object? OnLoadSettingCallBack;
        object? OnLoadNoticePopupCallback;
        object? OnLoadPreferenceSettingCallback;

        /// <summary>
        /// Creates the zip delegate on first use, then initialises EtcHelper before registering the
        /// handler with it.
        /// </summary>
        public void InitEtcService()
        {
            if (OnZipUtilCallBack == null)
            {
                OnZipUtilCallBack = new EtcHelper.OnZipUnzipCallback(OnZipUnzipCallback);
            }

            EtcHelper.InitEtcSupporter();
            EtcHelper.RegisterExternalZipHandler((EtcHelper.OnZipUnzipCallback)OnZipUtilCallBack);
        }

        public void StopEtcService()
        {
            EtcHelper.StopEtcSupporter();
        }

        /// <summary>
        /// Returns whatever ZipUtil returns for Zip or Unzip, and false for any other request kind.
        /// </summary>
        public bool OnZipUnzipCallback(ZipUnzipRequest type, IntPtr arg)
        {
            bool ret = false;
            
            switch (type)
            {
                case ZipUnzipRequest.Zip:
                    {
                        var request = Marshal.PtrToStructure<ZipRequestInfo>(arg);
                        // The list is read as a contiguous array of BasicString, with entry i at
                        // List plus i times this size; with a 16-byte struct and ListSize 3 the
                        // reads are at offsets 0, 16 and 32.
                        int structSize2 = Marshal.SizeOf(typeof(BasicString));
                        List<string> items2 = new();

                        for (int i = 0; i < request.ListSize; i++)
                        {
                            var structPtr = IntPtr.Add(request.List, i * structSize2);
                            var str = Marshal.PtrToStructure<BasicString>(structPtr);
                            // A null Data becomes an empty string so the list keeps one entry per
                            // source element; a ListSize of zero yields an empty list that is
                            // still passed to ZipUtil.
                            items2.Add(str.Data ?? "");
                        }

                        ret = ZipUtil.Zip(items2, request.DstPath!, request.RootPath);
                    }
                    break;
                case ZipUnzipRequest.Unzip:
                    {
                        var request = Marshal.PtrToStructure<UnzipRequestInfo>(arg);
                        ret = ZipUtil.Unzip(request.SrcPath, request.DstPath);
                    }
                    break;
                default:
                    break;
            }

            return ret;
        }

        public void InitAppSettings()
        {
            if (OnLoadSettingCallBack == null)
            {
                OnLoadSettingCallBack = new EtcHelper.OnLoadSettingCallback(OnLoadSettingCallback);
            }
            EtcHelper.InitAppSettings((EtcHelper.OnLoadSettingCallback)OnLoadSettingCallBack);
        }

        public void LoadAppSetting(int type)
        {
            EtcHelper.LoadAppSetting(type);
        }

        /// <summary>
        /// Only forwards; any conversion of the result pointer is left to the event handler.
        /// </summary>
        public void OnLoadSettingCallback(int type, IntPtr result)
        {
            OnLoadSettingEvent?.Invoke(type, result);
        }

        public void SendLogMessage(int logLevel, string logMessage)
        {
            EtcHelper.SendLogMessage(logLevel, logMessage);
        }

        public bool IsNetWorkConnectionCheck()
        {
            return EtcHelper.IsNetWorkConnectionCheck();
        }

        /// <summary>
        /// Builds the query without calling EtcHelper: an empty version is replaced by a fixed
        /// default version string, isTest becomes true or false text, and region is appended as
        /// given with no escaping. For version "1.2", isTest false and region "EU", the base
        /// address is followed by "?version=1.2&amp;isTest=false&amp;region=EU". A null version is
        /// not equal to the empty string, so it yields "version=" with nothing after it.
        /// </summary>
        public string GetSmartSwitchUpdateUrl(string version, bool isTest, string region)
        {
            const string BaseUrl = "https://update.example/update/smartswitchpc";
            const string VersionQuery = "?";

            string UpLinkVersion = version;
            string MakeUrlResult = BaseUrl;
            MakeUrlResult += VersionQuery;
            if (UpLinkVersion == "")
            {
                MakeUrlResult += "version=3.0.0.0.1";
            }
            else
            {
                MakeUrlResult += "version=" + UpLinkVersion;
            }

            if (isTest)
            {
                MakeUrlResult += "&isTest=true";
            }
            else
            {
                MakeUrlResult += "&isTest=false";
            }

            MakeUrlResult += "&region=" + region;

            return MakeUrlResult;
        }

        public string GetInstallPath()
        {
            return EtcHelper.GetInstallPath();
        }

        public void GetNotice(bool isSlient)
        {
            if (OnLoadNoticePopupCallback == null)
            {
                OnLoadNoticePopupCallback = new EtcHelper.OnLoadNoticeCallback(OnLoadNoticeCallback);
            }
            EtcHelper.GetNotice((EtcHelper.OnLoadNoticeCallback)OnLoadNoticePopupCallback, isSlient);
        }

        public void OnLoadNoticeCallback(IntPtr result)
        {
            // Copies the struct out of the pointer before raising the event, so handlers receive a
            // boxed managed copy rather than the pointer.
            var response = Marshal.PtrToStructure<SSPCVersionInfo>(result);
            OnLoadNoticeEvent?.Invoke(response);
        }

        public void GetPreferenceSetting()
        {
            if (OnLoadPreferenceSettingCallback == null)
            {
                OnLoadPreferenceSettingCallback = new EtcHelper.OnLoadPreferenceSettingCallback(OnLoadPreferenceSettingLoaded);
            }
            EtcHelper.GetPreferenceSetting((EtcHelper.OnLoadPreferenceSettingCallback)OnLoadPreferenceSettingCallback);
        }

        public void OnLoadPreferenceSettingLoaded(IntPtr data)
        {
            // As with notices, the preference struct is copied out and boxed before handlers see
            // it.
            var response = Marshal.PtrToStructure<PreferenceSettingInterop>(data);
            OnLoadPreferenceSettingEvent?.Invoke(response);
        }

        /// <summary>
        /// Copies the six fields of the managed setting into a new PreferenceSettingInterop for
        /// EtcHelper; a field added to PreferenceSetting is not saved unless it is also copied
        /// here.
        /// </summary>
        public void SavePreferenceSetting(PreferenceSetting setting)
        {
            EtcHelper.SavePreferenceSetting(
                new PreferenceSettingInterop()
                {
                    BackupFolderLocation = setting.BackupFolderLocation,
                    EncryptBackupData = setting.EncryptBackupData,
                    IsShowEncryptBackupData = setting.IsShowEncryptBackupData,
                    LastestSoftwarePreDownload = setting.LastestSoftwarePreDownload,
                    EncryptedTextCase = setting.EncryptedTextCase,
                    Withdrawal = setting.Withdrawal
                }
            );
        }

        /// <summary>
        /// Passes straight through to EtcHelper, with no path checks here.
        /// </summary>
        public void SetDefaultFolder(string defaultFolder)
        {
            EtcHelper.SetDefaultFolder(defaultFolder);
        }

        public string GetDefaultFolder()
        {
            return EtcHelper.GetDefaultFolder();
        }
    }
}
