/*
 * Starts device initialization with no extra request fields and records the integer
 * DeviceInitializeResult from the reply. The constructor does not set the field, so it reads 0
 * after an empty or unparsable reply. UpdateResult sets the wait event afterwards so the caller
 * can then read the value.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSStartDeviceInitialize : FUSAbstractCommand
    {
        private int _nDeviceInitializeResult;
        public FUSStartDeviceInitialize(ref AutoResetEvent waitEvent) : base("StartDeviceInitialize_Exported", ref waitEvent) { }


        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _nDeviceInitializeResult = (int)result["DeviceInitializeResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            _waitEvent.Set();
        }

        public int GetDeviceInitializeResult()
        {
            return _nDeviceInitializeResult;
        }
    }
}
