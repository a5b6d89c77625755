/*
 * Opens an existing directory through the shell and reports false, without starting anything, when
 * the path is null, empty or not a directory.
 */
using System.Diagnostics;

namespace SmartSwitchApp.Helpers;

public static class FolderHelper
{
    public static bool OpenFolder(string folderPath)
    {
        if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            return false;

        // UseShellExecute lets the operating system open the directory with its default handler
        // instead of running it as a program.
        ProcessStartInfo processStartInfo = new()
        {
            FileName = folderPath,
            UseShellExecute = true,
        };

        using Process? process = Process.Start(processStartInfo);
        return true;
    }
}
