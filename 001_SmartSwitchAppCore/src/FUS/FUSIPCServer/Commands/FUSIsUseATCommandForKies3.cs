/*
 * Sends a model name and keeps the boolean from the reply's "IsUseATCommandForKies3" key.
 * GetRequestReult returns that value after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSIsUseATCommandForKies3 : FUSAbstractCommand
    {
        private string _modelName;
        private bool _isUseATCommandForKies3;
        public FUSIsUseATCommandForKies3(string modelName, ref AutoResetEvent waitEvent) : base("IsUseATCommandForKies3_Exported", ref waitEvent)
        {
            _modelName = modelName;
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            // The model name goes under the lowercase key "modelname", next to "command". It is
            // the only data in the request.
            jObject.Add("modelname", _modelName);

            return jObject.ToString();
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
                    _isUseATCommandForKies3 = (bool)jObject["IsUseATCommandForKies3"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetRequestReult()
        {
            return _isUseATCommandForKies3;
        }
    }
}
