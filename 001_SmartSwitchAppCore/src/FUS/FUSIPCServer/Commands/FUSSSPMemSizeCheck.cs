/*
 * Sends a memory size check request carrying a type code and a 64-bit size, and receives a boolean
 * verdict. ToJsonString adds both values to the base command object. UpdateResult parses the
 * reply's SSPMemSizeCheckResult flag and then signals the wait event shared with the caller, who
 * reads the verdict with GetSSPMemSizeCheckResult.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSSSPMemSizeCheck : FUSAbstractCommand
    { 
        private int _nMemorySizeType;
        private UInt64 _ullMemSizeCheck;
        private bool _bSSPMemSizeCheckResult;
        public FUSSSPMemSizeCheck(int nMemorySizeType, UInt64 ullMemSizeCheck, ref AutoResetEvent waitEvent) : base("SSPMemSizeCheck_Exported", ref waitEvent)
        {
            _nMemorySizeType = nMemorySizeType;
            _ullMemSizeCheck = ullMemSizeCheck;
            // The field starts false, so an empty or unparsable reply reads as a failed check.
            _bSSPMemSizeCheckResult = false;
        }
        
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("memorysize_type", _nMemorySizeType);
            cmd.Add("memorysize_check", _ullMemSizeCheck);
            return cmd.ToString();
        }


        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _bSSPMemSizeCheckResult = (bool)result["SSPMemSizeCheckResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            // This is signalled even when the reply is empty or parsing fails, so the caller wakes
            // and sees false.
            _waitEvent.Set();
        }

        public bool GetSSPMemSizeCheckResult()
        {
            return _bSSPMemSizeCheckResult;
        }
    }
}
