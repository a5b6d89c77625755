/*
 * Lets this process send requests to a separately running update agent and wait for each answer in
 * turn. A caller on any thread builds a command and hands it to Run, which queues it under the
 * _commands lock and blocks. One worker thread, started by CreateFUSIPCServer, takes commands off
 * the queue, and Exchange writes each one to the agent's pipe and reads the reply into it. A
 * listener thread keeps accepting agents and publishes the newest connection in _pipe under the
 * _connection lock, where Exchange picks it up. CreateFUSIPCServer must run first: before it does,
 * and after StopFUSIPCServer, Run fails every command at once.
 */
using System.IO.Pipes;
using System.Text;
using SmartSwitchApp.Core.FUS.FUSIPCServer.Commands;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Models.FUS;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer
{
    /// <summary>
    /// The IPC server the software-update agent connects to. Each call below builds its command,
    /// queues it and blocks until one worker thread has sent the command's JSON to the agent and
    /// handed the reply back to it (or failed it when no agent answers), then returns what the
    /// command read. Messages travel over a named pipe, each as a 4-byte little-endian length
    /// followed by that many bytes of UTF-8 JSON.
    /// </summary>
    internal static class FUSPipeService
    {
        /// <summary>
        /// The pipe's name: SMARTSWITCH_FUS_PIPE when set, else SmartSwitchFUS.
        /// </summary>
        public static string PipeName => Environment.GetEnvironmentVariable("SMARTSWITCH_FUS_PIPE") ?? "SmartSwitchFUS";

        /// <summary>
        /// How long a command waits for an agent to connect before it fails.
        /// </summary>
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The worker sleeps on this event between batches. It is handed to the queue by reference.
        /// StopFUSIPCServer also sets it, so a sleeping worker wakes up and sees the cancellation.
        /// </summary>
        private static AutoResetEvent _queueEvent = new AutoResetEvent(false);
        /// <summary>
        /// Besides holding the pending commands, this object is the lock for _worker and _stop.
        /// Reading _worker and enqueueing in Run therefore happen as one step relative to Create
        /// and Stop.
        /// </summary>
        private static readonly CommandQueue _commands = new CommandQueue(ref _queueEvent);
        /// <summary>
        /// Guards _pipe. Connected waits on it with Monitor.Wait, and Listen wakes those waiters
        /// with PulseAll when a new agent arrives.
        /// </summary>
        private static readonly object _connection = new object();
        /// <summary>
        /// Cancelled by StopFUSIPCServer. Both threads of one start share its token.
        /// </summary>
        private static CancellationTokenSource? _stop;
        private static Thread? _worker;
        /// <summary>
        /// The only connection to the agent that Exchange uses. It is null before the first agent
        /// connects, after Drop, and after the listener ends.
        /// </summary>
        private static NamedPipeServerStream? _pipe;

        public static void CreateFUSIPCServer()
        {
            lock (_commands)
            {
                // A second call while a worker is registered does nothing, so repeated starts do
                // not create extra threads.
                if (_worker != null)
                    return;
                // The new source is captured in a local, so each start's threads keep their own
                // token even if _stop is replaced later.
                var stop = _stop = new CancellationTokenSource();
                _worker = new Thread(() => Work(stop.Token)) { IsBackground = true, Name = "FUSPipeService" };
                _worker.Start();
                // The listener is not stored. It ends by itself when the token is cancelled.
                new Thread(() => Listen(stop.Token)) { IsBackground = true, Name = "FUSPipeService listener" }.Start();
            }
        }

        public static void StopFUSIPCServer()
        {
            lock (_commands)
            {
                _stop?.Cancel();
                // With _worker null, any later Run fails its command without queueing it. The old
                // threads keep running until they see the cancelled token.
                _worker = null;
            }
            // Set outside the lock, this wakes the worker. It then fails whatever is still queued
            // and leaves its loop.
            _queueEvent.Set();
        }

        /// <summary>
        /// Always waits for the next agent: one that connects takes the place of the one before, so
        /// an agent that restarts is reached again.
        /// </summary>
        private static void Listen(CancellationToken stop)
        {
            while (!stop.IsCancellationRequested)
            {
                // MaxAllowedServerInstances lets a fresh instance wait for the next agent while
                // the current one is still open. Asynchronous lets the wait below be cancelled by
                // the token.
                var pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                try
                {
                    pipe.WaitForConnectionAsync(stop).GetAwaiter().GetResult();
                }
                catch (OperationCanceledException)
                {
                    // The instance was never published to _pipe, so only this thread can dispose
                    // it.
                    pipe.Dispose();
                    break;
                }
                NamedPipeServerStream? old;
                lock (_connection)
                {
                    old = _pipe;
                    _pipe = pipe;
                    // Wakes every Connected call waiting for an agent, so a queued command goes
                    // out as soon as one arrives.
                    Monitor.PulseAll(_connection);
                }
                // The replaced connection is disposed outside the lock. If the worker is still
                // using it, that call fails with ObjectDisposedException or IOException, which
                // Exchange catches.
                old?.Dispose();
            }
            lock (_connection)
            {
                // On shutdown the current connection is closed too, so no command can reach an
                // agent through it afterwards.
                _pipe?.Dispose();
                _pipe = null;
            }
        }

        private static void Work(CancellationToken stop)
        {
            while (!stop.IsCancellationRequested)
            {
                // Sleeps until the event is set. It then drains every command queued so far before
                // sleeping again.
                _queueEvent.WaitOne();
                while (TryDequeue(out IFUSCommand? command))
                {
                    // Once stop is requested, the remaining commands are failed instead of sent,
                    // so their callers in Run stop waiting.
                    if (stop.IsCancellationRequested)
                        command.CommandFailed();
                    else
                        Exchange(command);
                }
            }
        }

        /// <summary>
        /// Dequeues under the same lock Run uses to enqueue, so the queue is never touched by two
        /// threads at once.
        /// </summary>
        private static bool TryDequeue(out IFUSCommand? command)
        {
            lock (_commands)
            {
                return _commands.TryDequeue(out command);
            }
        }

        /// <summary>
        /// A request that could not be written never reached the agent, so it goes once more to the
        /// next agent that connects; a reply that does not come fails the command.
        /// </summary>
        private static void Exchange(IFUSCommand command)
        {
            // At most two tries. Example: the first write fails because the agent restarted. Drop
            // clears that pipe, and the second try waits up to ConnectTimeout for the new agent.
            // If that write also fails, the loop ends and the command is failed.
            for (int attempt = 0; attempt < 2; attempt++)
            {
                var pipe = Connected();
                // No agent within ConnectTimeout: the command is failed without a retry.
                if (pipe == null)
                    break;
                try
                {
                    Write(pipe, command.ToJsonString());
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    Drop(pipe);
                    // A write failure is retried without logging. After a second failed write the
                    // loop simply runs out.
                    continue;
                }
                try
                {
                    // The request has been written, so a failed read is not retried. Sending it
                    // again could make the agent act on it twice.
                    command.UpdateResult(Read(pipe));
                    return;
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    Logger.Instance.WriteErrorLog(ex);
                    Drop(pipe);
                    break;
                }
            }
            command.CommandFailed();
        }

        /// <summary>
        /// The connected agent, waiting up to ConnectTimeout for one; null when none comes.
        /// </summary>
        private static NamedPipeServerStream? Connected()
        {
            lock (_connection)
            {
                // Waits only once. Once the timeout passes or a pulse arrives, whatever _pipe then
                // holds is returned.
                if (_pipe == null)
                    Monitor.Wait(_connection, ConnectTimeout);
                if (_pipe == null)
                    Logger.Instance.LogMessage($"No update agent connected to {PipeName}");
                // The pipe is returned after the lock is released, so Listen may replace or
                // dispose it while Exchange is using it.
                return _pipe;
            }
        }

        private static void Drop(NamedPipeServerStream pipe)
        {
            lock (_connection)
            {
                // _pipe is cleared only if it still holds this pipe, so a newer agent that Listen
                // has already published is kept.
                if (_pipe == pipe)
                    _pipe = null;
            }
            pipe.Dispose();
        }

        private static void Write(Stream pipe, string json)
        {
            var body = Encoding.UTF8.GetBytes(json);
            // The length prefix holds the byte count, not the character count. For example, a
            // 10-character JSON string with one 3-byte UTF-8 character gives a 12-byte body and a
            // prefix of 12.
            pipe.Write(BitConverter.GetBytes(body.Length));
            pipe.Write(body);
            pipe.Flush();
        }

        private static string Read(Stream pipe)
        {
            var length = new byte[4];
            // ReadExactly blocks until all four bytes arrive, and it throws if the agent closes
            // the pipe first. Exchange treats that as a failed reply.
            pipe.ReadExactly(length);
            // The body buffer is sized from the prefix, and the whole body is read before it is
            // decoded.
            var body = new byte[BitConverter.ToInt32(length)];
            pipe.ReadExactly(body);
            return Encoding.UTF8.GetString(body);
        }

        /// <summary>
        /// Queues the command and waits until the worker has answered or failed it.
        /// </summary>
        private static void Run(IFUSCommand command, AutoResetEvent done)
        {
            lock (_commands)
            {
                // Checked under the same lock as Create and Stop. A command is therefore either
                // failed here or queued while a worker is registered.
                if (_worker == null)
                {
                    command.CommandFailed();
                    return;
                }
                _commands.Enqueue(command);
            }
            // The queueing itself is done outside the lock above, so other callers can queue while
            // this one waits for the worker.
            done.WaitOne();
        }

        /// <summary>
        /// Every wrapper below follows the same pattern. It creates its own event, gives it to the
        /// command, runs the command through Run, and then reads back whatever the command holds
        /// once it has been answered or failed.
        /// </summary>
        public static bool FUSSetCallerProgram()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSSetCallerProgram(ref done);
            Run(command, done);
            return command.GetCommandResult();
        }

        public static bool FUSCheckIsUpdateAgent()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsAgentUpdate(ref done);
            Run(command, done);
            return command.IsAgentUpdateStatus();
        }

        public static bool ShowAgentUpdateMessageBox_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowAgentUpdateMessageBox(ref done);
            Run(command, done);
            return command.GetPopupResult();
        }

        public static bool IsRecoveryList_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsRecoveryList(ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static bool ShowRecoveryMessageBox_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowRecoveryMessageBox(ref done);
            Run(command, done);
            return command.GetPopupResult();
        }

        public static bool ShowFUSMenuPrivacyNoticePopup_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowFUSMenuPrivacyNoticePopup(ref done);
            Run(command, done);
            return command.GetPopupResult();
        }

        public static bool ShowEmergencyRepairAndInitialize_Exported(ref int menu, bool deviceConnected, string currentVersion, string initialVersion, ref int extraAction)
        {
            var done = new AutoResetEvent(false);
            // menu and extraAction are sent with the request and then overwritten from the reply
            // by GetPopupResult.
            var command = new FUSShowEmergencyRepairAndInitialize(menu, deviceConnected, currentVersion, initialVersion, extraAction, ref done);
            Run(command, done);
            return command.GetPopupResult(ref menu, ref extraAction);
        }

        public static int ShowDeviceInitializePopup_Exported(int state, string deviceName)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowDeviceInitializePopup(state, deviceName, ref done);
            Run(command, done);
            return command.GetPopupResult();
        }

        public static int StartDeviceInitialize_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSStartDeviceInitialize(ref done);
            Run(command, done);
            return command.GetDeviceInitializeResult();
        }

        public static FUS_UPDATE_INFO FUSCheckDeviceUpdate(DeviceInfo deviceInfo)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSCheckDeviceUpdate(deviceInfo, ref done);
            Run(command, done);
            return command.GetFUSUpdateInfo();
        }

        public static bool ShowNoticeWindows(string displayModelName, string currentVersion, string latestVersion, string latestMRVersion, ref bool doNotNotify)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSNoticeWindows(ref done);
            // The caller's doNotNotify value goes out with the request and is replaced with the
            // value read from the reply.
            command.SetParameters(displayModelName, currentVersion, latestVersion, latestMRVersion, doNotNotify);
            Run(command, done);
            doNotNotify = command.GetDoNotNotifyResult();
            return command.GetPopupResult();
        }

        public static bool IsUseATCommandForKies3(string modelName)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsUseATCommandForKies3(modelName, ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static bool IsUSB3ExceptionModel(string modelName)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsUSB3ExceptionModel(modelName, ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static void USB3ConnectionWarnning()
        {
            var done = new AutoResetEvent(false);
            // No result is read. The call only blocks until the worker has answered or failed the
            // command.
            Run(new FUSUSB3ConnectionWarnning(ref done), done);
        }

        public static bool ObexBatteryCheck_Exported(string batteryCheck)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSObexBatteryCheck(batteryCheck, ref done);
            Run(command, done);
            return command.GetObexBatteryCheck();
        }

        public static int ObexRootingCheck_Exported(string rootingCheck)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSObexRootingCheck(rootingCheck, ref done);
            Run(command, done);
            return command.GetObexRootingCheck();
        }

        public static bool IsSupportSSPMemoryCheck_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsSupportSSPMemoryCheck(ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static bool SSPMemSizeCheck_Exported(int memorySizeType, ulong memSizeCheck)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSSSPMemSizeCheck(memorySizeType, memSizeCheck, ref done);
            Run(command, done);
            return command.GetSSPMemSizeCheckResult();
        }

        public static bool ObexMemSizeCheck_Exported(int memorySizeType, string memSizeCheck)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSObexMemSizeCheck(memorySizeType, memSizeCheck, ref done);
            Run(command, done);
            return command.GetObexMemSizeCheckResult();
        }

        public static void ShowOdeCryptCheckPopup_Exported()
        {
            var done = new AutoResetEvent(false);
            Run(new FUSShowOdeCryptCheckPopup(ref done), done);
        }

        public static void ShowFactoryNotSupportPopup2_Exported(string modelName)
        {
            var done = new AutoResetEvent(false);
            Run(new FUSShowFactoryNotSupportPopup2(modelName, ref done), done);
        }

        public static bool ShowFactoryBinaryUpdateCautionView_Exported(string displayModelName)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowFactoryBinaryUpdateCautionView(displayModelName, ref done);
            Run(command, done);
            return command.GetFactoryBinaryUpdateCautionViewResult();
        }

        public static bool ShowFactoryCheckUpdateVersionPopup_Exported(string displayModelName, string currentVersion, string latestVersion)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowFactoryCheckUpdateVersionPopup(displayModelName, currentVersion, latestVersion, ref done);
            Run(command, done);
            return command.GetPopupResult();
        }

        public static bool ShowNormalCautionWindow_Exported(ref bool isPhoneNumberSave)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowNormalCautionWindow(ref done);
            Run(command, done);
            // isPhoneNumberSave is set from the command before the popup result is returned.
            isPhoneNumberSave = command.GetIsPhoneNumberSave();
            return command.GetPopupResult();
        }

        public static bool ContinueBackupFlgFromWeb_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSContinueBackupFlgFromWeb(ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static bool IsNoBackupInitializeModel_Exported(string modelName)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSIsNoBackupInitializeModel(modelName, ref done);
            Run(command, done);
            return command.GetRequestReult();
        }

        public static int ShowCheckBackupView_Exported(UPDATE_BINARY_TYPE binaryType)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSShowCheckBackupView(binaryType, ref done);
            Run(command, done);
            return command.GetBackupViewResult();
        }

        public static int StartFUS_Obex_Exported(int type, string phoneSave, int updateBinaryType, string devconinfo)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSStartFUS_Obex(type, phoneSave, updateBinaryType, devconinfo, ref done);
            Run(command, done);
            return command.GetStartFUS_Obex_Result();
        }

        public static int PostStartFUS_Obex_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSPostStartFUS_Obex(ref done);
            Run(command, done);
            return command.GetPostStartFUS_Obex_Result();
        }

        public static bool StartFUS_Exported(int type, string phoneSave, int updateBinaryType)
        {
            var done = new AutoResetEvent(false);
            var command = new FUSStartFUS(type, phoneSave, updateBinaryType, ref done);
            Run(command, done);
            return command.GetStartFUS_Result();
        }

        public static void SendSignalEnterFusObexFail_Exported()
        {
            var done = new AutoResetEvent(false);
            Run(new FUSSendSignalEnterFusObexFail(ref done), done);
        }

        public static void DisconnecteDevice_Exported()
        {
            var done = new AutoResetEvent(false);
            Run(new FUSDisconnectedDevice(ref done), done);
        }

        public static bool GetPredownloadStatus_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSGetPredownloadStatus(ref done);
            Run(command, done);
            return command.GetPredownloadStatus();
        }

        public static void SetPredownloadStatus_Exported(bool predownload)
        {
            var done = new AutoResetEvent(false);
            Run(new FUSSetPredownloadStatus(predownload, ref done), done);
        }

        public static List<PredownloadInfo> GetPredownloadList_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSGetPredownloadList(ref done);
            Run(command, done);
            return command.GetPredownloadInfoList();
        }

        public static void SetPredownloadList_Exported(bool preDownloadState, List<PredownloadInfo> infos)
        {
            var done = new AutoResetEvent(false);
            // The list is handed to the command as given. The call returns once the worker has
            // answered or failed it.
            Run(new FUSSetPredownloadList(preDownloadState, infos, ref done), done);
        }

        public static bool GetPredownloadTestModeStatus_Exported()
        {
            var done = new AutoResetEvent(false);
            var command = new FUSGetPredownloadTestModeStatus(ref done);
            Run(command, done);
            return command.GetPredownloadTestModeStatus();
        }
    }
}
