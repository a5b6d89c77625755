/*
 * Requests the agent update message box and waits for the user's choice. UpdateResult reads the
 * PopupResult boolean from the reply and then sets the shared wait event. GetPopupResult returns
 * false when the reply was empty or could not be parsed, because the field starts false.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowAgentUpdateMessageBox : FUSAbstractCommand
    {
        private bool _bPopupResult;
        public FUSShowAgentUpdateMessageBox(ref AutoResetEvent waitEvent) : base("ShowAgentUpdateMessageBox_Exported", ref waitEvent)
        {
            _bPopupResult = false;
        }
        
        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _bPopupResult = (bool)result["PopupResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }

            _waitEvent.Set();
        }

        public bool GetPopupResult()
        {
            return _bPopupResult;
        }


    }
}
