/*
 * Sends a model name and keeps the boolean from the reply's "IsNoBackupInitializeModel" key.
 * GetRequestReult returns that value after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSIsNoBackupInitializeModel : FUSAbstractCommand
    {
        private string _modelName;
        private bool _isNoBackupInitializeModel;

        public FUSIsNoBackupInitializeModel(string modelName, ref AutoResetEvent waitEvent) : base("IsNoBackupInitializeModel_Exported", ref waitEvent)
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
                    // This value is read even when the response is not "success". A missing or
                    // non-boolean value throws and is logged, and the result stays false.
                    _isNoBackupInitializeModel = (bool)jObject["IsNoBackupInitializeModel"];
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
            return _isNoBackupInitializeModel;
        }
    }
}
