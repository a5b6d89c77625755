/*
 * Sends a battery-check string under "battery_check" and keeps the boolean from the reply's
 * "ObexBatteryCheck" key. GetObexBatteryCheck returns that value after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSObexBatteryCheck : FUSAbstractCommand
    {
        private string _strBatteryCheck;
        private bool _bObexBatteryCheck;

        public FUSObexBatteryCheck(string strBatteryCheck, ref AutoResetEvent waitEvent) : base("ObexBatteryCheck_Exported", ref waitEvent)
        {
            _strBatteryCheck = strBatteryCheck;
            // Starts false. It stays false if the reply is empty or parsing fails.
            _bObexBatteryCheck = false;
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            jObject.Add("battery_check", _strBatteryCheck);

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
                    _bObexBatteryCheck = (bool)jObject["ObexBatteryCheck"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetObexBatteryCheck()
        {
            return _bObexBatteryCheck;
        }
    }
}
