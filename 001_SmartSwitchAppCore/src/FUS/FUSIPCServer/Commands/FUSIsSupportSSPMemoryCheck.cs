/*
 * Sends only the command name and keeps the boolean from the reply's "IsSupportSSPMemoryCheck"
 * key, which GetRequestReult returns after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSIsSupportSSPMemoryCheck : FUSAbstractCommand
    {
        private bool _isSupportSSPMemoryCheck;
        public FUSIsSupportSSPMemoryCheck(ref AutoResetEvent waitEvent) : base("IsSupportSSPMemoryCheck_Exported", ref waitEvent)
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
                    // non-boolean value throws and is logged, and the result stays false.
                    _isSupportSSPMemoryCheck = (bool)jObject["IsSupportSSPMemoryCheck"];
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
            return _isSupportSSPMemoryCheck;
        }
    }
}
