/*
 * Sends only the command name and keeps the boolean from the reply's "IsAgentUpdate" key, which
 * IsAgentUpdateStatus returns after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSIsAgentUpdate : FUSAbstractCommand
    {
        private bool _isAgentUpdateStatus;
        public FUSIsAgentUpdate(ref AutoResetEvent waitEvent) : base("FUSIsAgentUpdate", ref waitEvent)
        {

        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // This value is read whether or not the response was "success". A missing or
                    // non-boolean value throws and is logged, and the result stays false.
                    _isAgentUpdateStatus = (bool)jObject["IsAgentUpdate"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool IsAgentUpdateStatus()
        {
            return _isAgentUpdateStatus;
        }
    }
}
