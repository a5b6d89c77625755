/*
 * Shows the recovery message box and waits for the user's boolean answer. UpdateResult reads
 * PopupResult from a non-empty reply, logs any parse failure, then sets the shared wait event.
 * GetPopupResult returns false unless a valid reply said otherwise. GetCommandResult exposes the
 * base class's status.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowRecoveryMessageBox : FUSAbstractCommand
    {
        private bool _bPopupResult;
        public FUSShowRecoveryMessageBox(ref AutoResetEvent waitEvent) : base("ShowRecoveryMessageBox_Exported" ,ref waitEvent)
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
