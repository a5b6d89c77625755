/*
 * Sends a memory-size type and a check string, then keeps the boolean from the reply's
 * "ObexMemSizeCheckResult" key. GetObexMemSizeCheckResult returns that value after the wait event
 * is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSObexMemSizeCheck : FUSAbstractCommand
    {
        private int _nMemorySizeType;
        private string _strMemSizeCheck;
        private bool _bObexMemSizeCheck;

        public FUSObexMemSizeCheck(int nMemorySizeType, string strMemSizeCheck, ref AutoResetEvent waitEvent) : base("ObexMemSizeCheck_Exported", ref waitEvent)
        {
            _nMemorySizeType = nMemorySizeType;
            _strMemSizeCheck = strMemSizeCheck;
            _bObexMemSizeCheck = false;
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            // The type is sent as a JSON number under "memorysize_type" and the check value as a
            // string under "memorysize_check", next to the command name.
            jObject.Add("memorysize_type", _nMemorySizeType);
            jObject.Add("memorysize_check", _strMemSizeCheck);

            return jObject.ToString();
        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // The reply key has a "Result" suffix that the command name lacks. This value
                    // is read even when the response is not "success". A missing or non-boolean
                    // value throws and is logged, and the result stays false.
                    _bObexMemSizeCheck = (bool)jObject["ObexMemSizeCheckResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetObexMemSizeCheckResult()
        {
            return _bObexMemSizeCheck;
        }
    }
}
