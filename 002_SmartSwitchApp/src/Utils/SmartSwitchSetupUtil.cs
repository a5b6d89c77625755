using System;
using System.Diagnostics;
using System.IO;

using Windows.Storage;

namespace SmartSwitchApp.Utils;

/// <summary>
/// What setup leaves for the window: the language chosen at install, and the software-update
/// agent, the program at the other end of the core's update pipe, which lives beside the window.
/// </summary>
public static class SmartSwitchSetupUtil
{
    private const string AgentName = "FUSAgent";

    /// <summary>
    /// The language tag stored as "AppLanguage" in the app's local settings; empty when none is
    /// set or the settings can't be read.
    /// </summary>
    public static string GetCustomAppLanguage()
    {
        try
        {
            return ApplicationData.Current.LocalSettings.Values["AppLanguage"] as string ?? string.Empty;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public static bool IsServiceInstalled()
    {
        return Process.GetProcessesByName(AgentName).Length > 0;
    }

    /// <summary>
    /// Starts the update agent from the window's folder, if it is there.
    /// </summary>
    public static void InstallService()
    {
        var path = Path.Combine(AppContext.BaseDirectory, AgentName + ".exe");
        if (File.Exists(path))
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = false });
        }
    }
}
