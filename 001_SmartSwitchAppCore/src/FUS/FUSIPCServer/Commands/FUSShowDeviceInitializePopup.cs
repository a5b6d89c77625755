/*
 * Sends a device initialize popup request with a state code and a device name, and returns the
 * integer the reply carries as PopupResult. ToJsonString adds state and device_name to the base
 * command object. UpdateResult parses the reply and sets the shared wait event whether or not
 * parsing worked; after that, GetPopupResult can be read.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowDeviceInitializePopup : FUSAbstractCommand
    {
        private int _state;
        private string _strDeviceName;
        private int _nPopupResult;
        public FUSShowDeviceInitializePopup(int state, string strDeviceName, ref AutoResetEvent waitEvent) : base("ShowDeviceInitializePopup_Exported", ref waitEvent)
        {
            _state = state;
            _strDeviceName = strDeviceName;
            // Zero is what the caller sees when the reply is empty or lacks a numeric PopupResult.
            _nPopupResult = 0;
        }

        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("state", _state);
            cmd.Add("device_name", _strDeviceName);
            return cmd.ToString();
        }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _nPopupResult = (int)result["PopupResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            _waitEvent.Set();
        }

        public int GetPopupResult()
        {
            return _nPopupResult;
        }


    }
}
