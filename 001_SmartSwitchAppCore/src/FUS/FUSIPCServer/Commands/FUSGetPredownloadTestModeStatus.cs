/*
 * Asks the other process for the predownload test-mode status and keeps the boolean from the
 * reply's "GetPredownloadTestModeStatus" key, which the getter returns once the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSGetPredownloadTestModeStatus : FUSAbstractCommand
    {
        private bool _bPredownloadTestModeStatus;
        public FUSGetPredownloadTestModeStatus(ref AutoResetEvent waitEvent) : base("GetPredownloadTestModeStatus_Exported", ref waitEvent)
        {

        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // This value is read even when the response is not "success". A missing or
                    // non-boolean value throws and is logged, and the status stays false.
                    _bPredownloadTestModeStatus = (bool)jObject["GetPredownloadTestModeStatus"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetPredownloadTestModeStatus()
        {
            return _bPredownloadTestModeStatus;
        }
    }
}
