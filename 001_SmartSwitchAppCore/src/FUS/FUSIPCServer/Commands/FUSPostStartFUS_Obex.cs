/*
 * Wraps the PostStartFUS_Obex_Exported request as a command object. The base class builds the
 * outgoing message. UpdateResult reads an integer from the reply and releases the shared wait
 * event, so the caller blocked on it can read the value through GetPostStartFUS_Obex_Result.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSPostStartFUS_Obex : FUSAbstractCommand
    {
        private int _nPostStartFUS_Obex_Result;
        public FUSPostStartFUS_Obex(ref AutoResetEvent waitEvent) : base("PostStartFUS_Obex_Exported", ref waitEvent) { }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    // If parsing or this cast throws, the catch logs it and the field keeps its
                    // default of 0.
                    _nPostStartFUS_Obex_Result = (int)result["PostStartFUS_Obex_Result"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            // This call sits outside the if and the try, so it runs on empty, malformed and valid
            // replies alike and lets the waiting caller continue.
            _waitEvent.Set();
        }

        public int GetPostStartFUS_Obex_Result()
        {
            return _nPostStartFUS_Obex_Result;
        }
    }
}
