/*
 * Keeps app-wide settings in static state. InitAppSettings stores the service, initializes it,
 * subscribes OnLoadSettingEvent and then asks for the default backup folder. The handler copies
 * the returned native string into allSetting, which GetDefaultBackupPath reads.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Utils;

public static class AppEnvironment
{
    private static IEtcService? _etcService;
    private static string defaultAppDataPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "Quavilor\\Smart Switch PC");

    public static void InitAppSettings(IEtcService etcService)
    {
        _etcService = etcService;
        if (_etcService != null)
        {
            _etcService.InitAppSettings();
            // Subscribing before ReadSettingFile makes its request means a reply raised during
            // that request still reaches the handler.
            _etcService.OnLoadSettingEvent += OnLoadSettingEvent;
        }
        ReadSettingFile();
    }

    private static AppSettings allSetting = new AppSettings();

    private static void ReadSettingFile()
    {
        _etcService?.LoadAppSetting((int)AppSettings.SettingTypes.BackupDefaultFolder);
    }

    public static string GetDefaultAppDataPath()
    {
        return defaultAppDataPath;
    }

    public static string GetDefaultBackupPath()
    {
        return allSetting.SettingGeneralSettings.DefaultBackupPath;
    }

    /// <summary>
    /// Only the BackupDefaultFolder type is handled, and result must point to memory laid out as
    /// BasicString.
    /// </summary>
    private static void OnLoadSettingEvent(int type, IntPtr result)
    {
        if (type == (int)AppSettings.SettingTypes.BackupDefaultFolder)
        {
            BasicString basic = Marshal.PtrToStructure<BasicString>(result);
            allSetting.SettingGeneralSettings.DefaultBackupPath = basic.Data;
        }
    }
}
