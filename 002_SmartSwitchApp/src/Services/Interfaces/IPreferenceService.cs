/*
 * Holds the current preference settings with load and save calls, plus backup folder path and
 * predownload list helpers.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;

namespace SmartSwitchApp.Services.Interfaces;
public interface IPreferenceService : IDependencyInjection
{
    PreferenceSetting CurrentSetting { get; set; }

    void LoadPreferenceSetting();

    void SavePreferenceSetting();

    string GetBackupFolderPathChanged();
    void UpdateFUSPredownloadList();
}
