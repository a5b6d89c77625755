/*
 * Declares a service for app settings, notices, preferences, logging, update links and the default
 * folder, with callbacks for loaded settings, notices, preferences and deleted backup files.
 */
namespace SmartSwitchApp.Core.IServices
{
    public interface IEtcService : IDependencyInjection
    {
        // event
        Action<int, nint> OnLoadSettingEvent { get; set; }
        Action<object> OnLoadNoticeEvent { get; set; }
        Action<object> OnLoadPreferenceSettingEvent { get; set; }

        Action<object> OnDeleteBackupFileEvent { get; set; }

        // methods
        void InitEtcService();
        void StopEtcService();
        void InitAppSettings();
        void LoadAppSetting(int type);
        void SendLogMessage(int logLevel, string logMessage);
        bool IsNetWorkConnectionCheck();
        string GetSmartSwitchUpdateUrl(string version, bool isTest, string region);
        string GetInstallPath();
        void GetNotice(bool isSlient);
        void GetPreferenceSetting();
        void SavePreferenceSetting(Models.PreferenceSetting setting);
        void SetDefaultFolder(string defaultFolder);
        string GetDefaultFolder();
    }
}
