/*
 * Checks the settings service and the logger against the fresh folder each Stub points the native
 * library at. It covers three things: saved preferences and the backup folder come back on reload,
 * notices appear only once a network notice file exists, and log lines reach the library's log
 * file only after configuration. Every test builds its Stub before any service, so the service
 * never sees another test's folder.
 */
using System.Runtime.InteropServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Services;
using SmartSwitchApp.Core.Utils.Logger;
using Xunit;

namespace SmartSwitchAppCore.Tests;

public class EtcTests
{
    [Fact]
    public void PreferencesAndBackupFolderAreKeptAcrossLoads()
    {
        // Created only for its side effect: a new, empty folder means no settings were saved yet.
        new Stub();
        var etc = new EtcService();
        Assert.Equal("", etc.GetDefaultFolder());
        PreferenceSettingInterop loaded = null;
        string appSettingFolder = null;
        // Both handlers are attached before the calls below, which raise them.
        etc.OnLoadPreferenceSettingEvent = s => loaded = (PreferenceSettingInterop)s;
        // Only type 0 is read, and its result points to a marshalled BasicString holding the
        // folder.
        etc.OnLoadSettingEvent = (type, result) => appSettingFolder = type == 0 ? Marshal.PtrToStructure<BasicString>(result).Data : null;

        etc.SetDefaultFolder("/home/user/Backups");
        // The folder saved here replaces the one set just above, as the final asserts show;
        // LastestSoftwarePreDownload is left at its default false.
        etc.SavePreferenceSetting(new PreferenceSetting { BackupFolderLocation = "/data/SmartSwitch", EncryptBackupData = true, EncryptedTextCase = 3, Withdrawal = true });
        etc.GetPreferenceSetting();
        etc.InitAppSettings();
        etc.LoadAppSetting(0);

        Assert.Equal("/data/SmartSwitch", loaded.BackupFolderLocation);
        // The flag that was never set must come back false.
        Assert.True(loaded.EncryptBackupData && loaded.Withdrawal && !loaded.LastestSoftwarePreDownload);
        Assert.Equal(3, loaded.EncryptedTextCase);
        Assert.Equal("/data/SmartSwitch", etc.GetDefaultFolder());
        Assert.Equal("/data/SmartSwitch", appSettingFolder);
    }

    [Fact]
    public void NoticeComesOnlineAndASilentCheckSkipsOneAlreadyShown()
    {
        var stub = new Stub();
        var etc = new EtcService();
        // There is no network before notice.txt exists in the folder.
        Assert.False(etc.IsNetWorkConnectionCheck());
        stub.Write("network/notice.txt", "LatestVersion=5.0.1\nNotice=Maintenance on Sunday\nTimeStamp=2026-12-01\n");
        var notices = new List<SSPCVersionInfo>();
        var first = new TaskCompletionSource<bool>();
        var third = new TaskCompletionSource<bool>();
        // The library calls back from its own thread. The first notice completes first, and any
        // later one completes third.
        etc.OnLoadNoticeEvent = n =>
        {
            lock (notices) notices.Add((SSPCVersionInfo)n);
            (notices.Count == 1 ? first : third).TrySetResult(true);
        };

        Assert.True(etc.IsNetWorkConnectionCheck());
        etc.GetNotice(true);
        Stub.Wait(first);
        // This second silent check must raise nothing: the final count of 2 proves it. The sleep
        // gives a late callback time to land before the third call, so it cannot be taken for the
        // third call's notice.
        etc.GetNotice(true);
        Thread.Sleep(300);
        etc.GetNotice(false);
        Stub.Wait(third);

        Assert.Equal(2, notices.Count);
        Assert.Equal("Maintenance on Sunday", notices[0].Notice);
        Assert.Equal("5.0.1", notices[1].LatestVersion);
    }

    [Fact]
    public void LogLinesGoToTheLibraryOnceTheLoggerIsConfigured()
    {
        var stub = new Stub();
        Logger.Instance.LogMessage("before configuration");
        // The line logged before this call is expected to be dropped.
        Logger.Instance.InitializeConfiguration(new EtcService());

        Logger.Instance.Warning("disk almost full");

        var log = File.ReadAllText(stub.Path("log.txt"));
        Assert.DoesNotContain("before configuration", log);
        // Each line carries the level, the calling class and the calling method.
        Assert.Contains("[Warning] [EtcTests - LogLinesGoToTheLibraryOnceTheLoggerIsConfigured - (", log);
        Assert.Contains("disk almost full", log);
    }
}
