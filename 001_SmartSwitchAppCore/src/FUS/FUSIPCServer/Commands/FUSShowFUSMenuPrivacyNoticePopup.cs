/*
 * Shows the privacy notice popup for the FUS menu and waits for its boolean outcome. UpdateResult
 * reads PopupResult from the reply and then sets the shared wait event. GetCommandResult exposes
 * the base class's command status. GetPopupResult gives the user's answer, which stays false on an
 * empty or malformed reply.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowFUSMenuPrivacyNoticePopup : FUSAbstractCommand
    {
        private bool _bPopupResult;
        public FUSShowFUSMenuPrivacyNoticePopup(ref AutoResetEvent waitEvent) : base("ShowFUSMenuPrivacyNoticePopup_Exported", ref waitEvent)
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

        public bool GetCommandResult()
        {
            return _commandResult;
        }

        public bool GetPopupResult()
        {
            return _bPopupResult;
        }
    }
    
    
}
