/*
 * Sends a rooting-check string under "rooting_check" and keeps the integer from the reply's
 * "ObexRootingCheck" key. GetObexRootingCheck returns that integer after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSObexRootingCheck : FUSAbstractCommand
    {
        private string _strRootingCheck;
        /// <summary>
        /// The result is an integer, not a boolean. The value 0 is both its initial value and what
        /// remains after an empty or failed reply.
        /// </summary>
        private int _nObexRootingCheck;

        public FUSObexRootingCheck(string strRootingCheck, ref AutoResetEvent waitEvent) : base("ObexRootingCheck_Exported", ref waitEvent)
        {
            _strRootingCheck = strRootingCheck;
            _nObexRootingCheck = 0;
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            jObject.Add("rooting_check", _strRootingCheck);

            return jObject.ToString();
        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // A missing key, or a value that cannot convert to int, throws and is logged.
                    // The stored result is then left unchanged.
                    _nObexRootingCheck = (int)jObject["ObexRootingCheck"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public int GetObexRootingCheck()
        {
            return _nObexRootingCheck;
        }
    }
}
