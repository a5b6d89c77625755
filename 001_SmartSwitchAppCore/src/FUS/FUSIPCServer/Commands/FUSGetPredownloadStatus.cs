/*
 * Asks the other process for the predownload status and keeps the boolean from the reply's
 * "GetPredownloadStatus" key, which is returned once the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSGetPredownloadStatus : FUSAbstractCommand
    {
        private bool _bPredownloadStatus;
        public FUSGetPredownloadStatus(ref AutoResetEvent waitEvent) : base("GetPredownloadStatus_Exported", ref waitEvent)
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
                    _bPredownloadStatus = (bool)jObject["GetPredownloadStatus"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetPredownloadStatus()
        {
            return _bPredownloadStatus;
        }
    }
}
