/*
 * Drives the firmware update service through a child process that runs FUSAgent.dll. That process
 * answers commands from answers.json and echoes each request it receives as one JSON line on
 * standard output. A test finds FUSService by reflection and waits for its module to load. Where
 * it needs a phone, it connects the stub phone through DeviceManager so device jobs reach the
 * service. It then asserts on the UI events raised and on the fields of the requests the agent
 * logged. One test takes the agent's place on the named pipe to check reply framing and matching.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Services;
using Xunit;

namespace SmartSwitchAppCore.Tests;

/// <summary>
/// The stand-in update agent (stubs/FUSAgent) answering from a file; the requests it got are kept.
/// </summary>
public sealed class Agent : IDisposable
{
    private readonly Process _process;
    /// <summary>
    /// Filled from the process's output-reading thread and read by the test thread, so every access
    /// takes the lock.
    /// </summary>
    private readonly List<JObject> _requests = new();

    public Agent(Stub stub, object answers)
    {
        // The anonymous answers object becomes the JSON file whose path is handed to the agent.
        var file = stub.Write("answers.json", JObject.FromObject(answers).ToString());
        // If the test host itself runs under dotnet, that same executable is reused; otherwise
        // "dotnet" is resolved from PATH.
        var dotnet = Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet" ? Environment.ProcessPath : "dotnet";
        var start = new ProcessStartInfo(dotnet) { RedirectStandardOutput = true, ArgumentList = { Path.Combine(AppContext.BaseDirectory, "FUSAgent.dll"), file } };
        _process = Process.Start(start);
        // Each non-null line is parsed as one request; a null Data marks the end of the stream.
        _process.OutputDataReceived += (_, line) => { if (line.Data != null) lock (_requests) _requests.Add(JObject.Parse(line.Data)); };
        _process.BeginOutputReadLine();
    }

    public JObject WaitFor(string command)
    {
        JObject found = null;
        // Polls for up to 20 seconds and keeps the newest matching request, so a repeated command
        // yields its latest parameters.
        Assert.True(SpinWait.SpinUntil(() => { lock (_requests) return (found = _requests.LastOrDefault(r => (string)r["command"] == command)) != null; }, 20000), command + " was not asked");
        return found;
    }

    /// <summary>
    /// Does not wait, so it only sees requests already read from the output.
    /// </summary>
    public bool Asked(string command) { lock (_requests) return _requests.Any(r => (string)r["command"] == command); }

    public void Dispose()
    {
        // Waiting for exit ensures this agent is gone before the next test starts its own.
        _process.Kill();
        _process.WaitForExit();
    }
}

public class FUSTests
{
    /// <summary>
    /// Runs before any test instance exists. The pipe name is therefore fixed before any service or
    /// agent starts, and the process id keeps parallel test runs on one machine apart.
    /// </summary>
    static FUSTests() => Environment.SetEnvironmentVariable("SMARTSWITCH_FUS_PIPE", $"SmartSwitchFUS-test-{Environment.ProcessId}");

    /// <summary>
    /// BatteryLevel 80 and Voltage 4100 here reappear in the battery_check request asserted later.
    /// </summary>
    private readonly Stub _stub = new("ModelName=SM-T100\nMarketingName=Galaxy T\nDeviceID=USB\\VID_04E8&PID_6860\\R58T\nVersion=S918BXXU1\nProductCode=T100XXU\nBatteryLevel=80\nVoltage=4100\n");

    /// <summary>
    /// A successful check reply whose latest OS version differs from the current one; the check
    /// test expects this to show as an available update.
    /// </summary>
    private static readonly object UpdateInfo = new
    {
        fus_update_info = new
        {
            ErrorCode = 0, CurrentOSVer = "S918BXXU1 (Android 13)", LatestOSVer = "S918BXXU2 (Android 14)", CurrentDisplayVer = "U1",
            LatestDisplayVer = "U2", DisplayModelName = "Galaxy T", IsOSMRSupport = false, IsAlarmNotify = true, FactorySupport = 1,
            FactoryFileExist = 1, SupportObex = 1, RootingSupport = 0, MemSizeCheck = 1, BinarySize = 100, StrButtonType = "1"
        }
    };

    /// <summary>The window's start: the update service found among the core's services, then its module loaded.</summary>
    private static IFUSService LoadedService()
    {
        // Single throws if no type, or more than one, has this name.
        var type = typeof(IFUSService).Assembly.GetTypes().Single(t => t.Name == "FUSService");
        var fus = (IFUSService)Activator.CreateInstance(type);
        var loaded = new TaskCompletionSource<bool>();
        // Attached before InitFUSService so that the load callback cannot be missed.
        fus.OnFUSModuleLoadedEvent = () => loaded.TrySetResult(true);
        fus.InitFUSService();
        Stub.Wait(loaded);
        return fus;
    }

    /// <summary>A connected phone whose device jobs reach the update service, as AppShell joins them.</summary>
    private DeviceInfo Connect(IFUSService fus)
    {
        // An empty notice file makes the library report a network connection, as the notice test
        // in EtcTests shows.
        _stub.Write("network/notice.txt", "");
        var device = new DeviceManager();
        var ready = new TaskCompletionSource<DeviceInfo>();
        device.OnDeviceReadyEvent = info => ready.TrySetResult(info);
        // Device job results are forwarded to the update service.
        device.OnDeviceJobEvent = fus.OnDeviceJobArgs;
        device.InitDeviceManager();
        return Stub.Wait(ready);
    }

    [Fact]
    public void UpdateModuleLoadsOnceTheAgentTakesTheCaller()
    {
        // No answers are needed: loading only depends on the agent receiving the caller
        // registration.
        using var agent = new Agent(_stub, new { });

        var fus = LoadedService();

        Assert.True(fus.IsFUSServiceAvailable());
        // The service must register with param_1 equal to 5.
        Assert.Equal(5, (int)agent.WaitFor("SetCallerProgram_Exported")["param_1"]);
    }

    [Fact]
    public void CheckingAPhoneReportsTheUpdateTheAgentFound()
    {
        // An update is found, and the agent itself needs no update.
        using var agent = new Agent(_stub, new { FUSCheckDeviceUpdate = UpdateInfo, FUSIsAgentUpdate = new { IsAgentUpdate = false } });
        var fus = LoadedService();
        var phone = Connect(fus);
        var bottom = new TaskCompletionSource<BOTTOM_UI_STATUS>();
        var status = new TaskCompletionSource<FUS_Staus>();
        fus.OnFUSDeviceUpdateInfoEvent = (s, _) => bottom.TrySetResult(s);
        fus.OnDeviceInfoStatusEvent = (_, s) => status.TrySetResult(s);

        fus.ResetFUSService(phone);

        Assert.Equal(BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE, Stub.Wait(bottom));
        Assert.Equal(FUS_Staus.FUS_SUPPORT_UPDATE, Stub.Wait(status));
        // The check request carries the model name read from the phone's device.txt.
        Assert.Equal("SM-T100", (string)agent.WaitFor("FUSCheckDeviceUpdate")["device_info"]["ModelName"]);
    }

    /// <summary>
    /// The cases are: the battery passes; the battery fails; and the battery passes while the phone
    /// fails its size-check job.
    /// </summary>
    [Theory]
    [InlineData(true, false)]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void UpdateWalksThePhonesChecksAndStartsOnlyWhenTheyPass(bool batteryOk, bool sizeCheckJobFails)
    {
        // The appended FailingJob line makes the stub phone fail jobs of that command type.
        if (sizeCheckJobFails)
            File.AppendAllText(_stub.Path("phone/device.txt"), $"FailingJob={(int)CommandType.FUS_SizeCheck}\n");
        using var agent = new Agent(_stub, new
        {
            FUSCheckDeviceUpdate = UpdateInfo,
            FUSIsAgentUpdate = new { IsAgentUpdate = false },
            FUSNoticeWindows = new { PopupResult = true, DoNotNotifyResult = false },
            IsUseATCommandForKies3_Exported = new { IsUseATCommandForKies3 = false },
            ObexBatteryCheck_Exported = new { ObexBatteryCheck = batteryOk },
            IsSupportSSPMemoryCheck_Exported = new { IsSupportSSPMemoryCheck = true },
            SSPMemSizeCheck_Exported = new { SSPMemSizeCheckResult = true },
            ShowNormalCautionWindow_Exported = new { PopupResult = true, IsPhoneNumberSave = true },
            StartFUS_Obex_Exported = new { StartFUS_Obex_Result = 0 },
        });
        var fus = LoadedService();
        var phone = Connect(fus);
        var checkedPhone = new TaskCompletionSource<FUS_Staus>();
        fus.OnDeviceInfoStatusEvent = (_, s) => checkedPhone.TrySetResult(s);
        fus.ResetFUSService(phone);
        // Waits for the device check to finish before updating. The dimming handler is attached
        // only afterwards, so it records just the update's events.
        Stub.Wait(checkedPhone);
        var dimmed = new List<bool>();
        fus.OnFUSRequestMainDimmedEvent = d => { lock (dimmed) dimmed.Add(d); };

        fus.StartFUSUpdate();

        // Built from the phone's BatteryLevel 80 and Voltage 4100.
        Assert.Equal("0;80,4100;", (string)agent.WaitFor("ObexBatteryCheck_Exported")["battery_check"]);
        if (batteryOk)
        {
            var start = agent.WaitFor("StartFUS_Obex_Exported");
            // phone_save is "true" because the caution answer set IsPhoneNumberSave.
            Assert.StartsWith("MN(SM-T100);", (string)start["devconinfo"]);
            Assert.Equal("true", (string)start["phone_save"]);
        }
        // The main window must be dimmed and then undimmed: at least two events, with false last.
        Assert.True(SpinWait.SpinUntil(() => { lock (dimmed) return dimmed.LastOrDefault() == false && dimmed.Count > 1; }, 20000));
        // The caution window is shown exactly when the battery check passes, even if the
        // size-check job fails.
        Assert.Equal(batteryOk, agent.Asked("ShowNormalCautionWindow_Exported"));
    }

    [Fact]
    public void InitialisingAPhoneCanAskForABackupFirst()
    {
        using var agent = new Agent(_stub, new
        {
            ShowEmergencyRepairAndInitialize_Exported = new { PopupResult = false, UpdatedMenu = 0, UpdatedExtraAction = 1 },
            ShowDeviceInitializePopup_Exported = new { PopupResult = 3 },
        });
        var fus = LoadedService();
        // The returned device is unused; the connection itself supplies the device_name sent to
        // the initialize popup.
        Connect(fus);
        var request = new TaskCompletionSource<FUSTypesForUI>();
        fus.OnFUSRequestForUIEvent = r => request.TrySetResult(r);

        fus.StartEmergencyRecoveryNInitialization();

        Assert.Equal(FUSTypesForUI.UM_BACKUP_FOR_DEVICE_INIT, Stub.Wait(request));
        Assert.Equal("SM-T100", (string)agent.WaitFor("ShowDeviceInitializePopup_Exported")["device_name"]);
    }

    [Fact]
    public void PreDownloadSettingsAreReadAndSavedThroughTheAgent()
    {
        // A single pre-download entry with PredownloadEnable false, so the save can be seen
        // flipping it to true.
        var phone = new { RegKeyPath = "HKCU\\FUS\\T100", ModelName = "SM-T100", PredownloadPath = "/tmp/fw", PredownloadCompleted = true, PredownloadEnable = false, ProductCode = "T100XXU", Version = "U2" };
        using var agent = new Agent(_stub, new
        {
            GetPredownloadStatus_Exported = new { GetPredownloadStatus = true },
            GetPredownloadList_Exported = new { predownload_infos = new[] { phone } },
        });
        var fus = LoadedService();

        Assert.True(fus.IsPredownloadState());
        var list = fus.UpdatePreDownloadDataToListView();
        var target = Assert.Single(list);
        Assert.Equal("SM-T100", target.DeviceName);
        // Checking the row is what the service turns into PredownloadEnable true when it saves.
        target.IsChecked = true;
        fus.SaveSetting(false, list);

        // The false passed to SaveSetting becomes predownload_on.
        Assert.False((bool)agent.WaitFor("SetPredownloadStatus_Exported")["predownload_on"]);
        Assert.True((bool)agent.WaitFor("SetPredownloadList_Exported")["predownload_infos"][0]["PredownloadEnable"]);
    }

    [Fact]
    public void WithoutAnAgentOrAWholeReplyCallsEndWithTheDefault()
    {
        // With an agent replying true, the call returns true.
        using (new Agent(_stub, new { GetPredownloadTestModeStatus_Exported = new { GetPredownloadTestModeStatus = true } }))
            Assert.True(LoadedService().IsPreDownloadTestMode());
        // A new instance never initialised has no agent behind it, so it must return the default
        // false.
        var fus = (IFUSService)Activator.CreateInstance(typeof(IFUSService).Assembly.GetTypes().Single(t => t.Name == "FUSService"));

        Assert.False(fus.IsPreDownloadTestMode());
        // The cases are: a request with no reply; a reply lacking response_command; and a reply
        // naming the command, which alone is accepted.
        Assert.False(AnsweredBy(pipe => { Read(pipe); }));
        Assert.False(AnsweredBy(pipe => { Read(pipe); Write(pipe, "{\"response\":\"success\",\"GetPredownloadTestModeStatus\":true}"); }));
        Assert.True(AnsweredBy(pipe => { Read(pipe); Write(pipe, "{\"response_command\":\"GetPredownloadTestModeStatus_Exported\",\"response\":\"success\",\"GetPredownloadTestModeStatus\":true}"); }));

        bool AnsweredBy(Action<Stream> agent)
        {
            // The service side waits for the reply, so it runs on another task while this thread
            // plays the agent as the pipe client.
            var call = Task.Run(fus.IsPreDownloadTestMode);
            using (var pipe = new NamedPipeClientStream(".", Environment.GetEnvironmentVariable("SMARTSWITCH_FUS_PIPE"), PipeDirection.InOut))
            {
                pipe.Connect(20000);
                // Disposing the pipe afterwards closes it, which ends a call that never got its
                // reply.
                agent(pipe);
            }
            Assert.True(call.Wait(20000));
            return call.Result;
        }
    }

    /// <summary>
    /// Frames are a 4-byte length in BitConverter's machine byte order, followed by that many UTF-8
    /// bytes. ReadExactly throws if the pipe ends early.
    /// </summary>
    private static string Read(Stream pipe)
    {
        var length = new byte[4];
        pipe.ReadExactly(length);
        var body = new byte[BitConverter.ToInt32(length)];
        pipe.ReadExactly(body);
        return Encoding.UTF8.GetString(body);
    }

    private static void Write(Stream pipe, string json)
    {
        var body = Encoding.UTF8.GetBytes(json);
        // The length prefix is written first, matching the framing Read expects.
        pipe.Write(BitConverter.GetBytes(body.Length));
        pipe.Write(body);
    }
}
