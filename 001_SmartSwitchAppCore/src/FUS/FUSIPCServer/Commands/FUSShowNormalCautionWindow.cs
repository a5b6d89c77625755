/*
 * Shows the normal caution window and collects two booleans from the reply: the popup answer and a
 * phone number save choice. UpdateResult reads both, then sets the wait event. The getters return
 * both values and the base class's command status.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowNormalCautionWindow : FUSAbstractCommand
    {
        private bool _bPopupResult;
        private bool _bIsPhoneNumberSave;
        public FUSShowNormalCautionWindow(ref AutoResetEvent waitEvent) : base("ShowNormalCautionWindow_Exported", ref waitEvent)
        {
            _bPopupResult = false;
            _bIsPhoneNumberSave = false;
        }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _bPopupResult = (bool)result["PopupResult"];
                    // This is read after PopupResult in the same try, so a reply missing this key
                    // still updates the popup answer while this flag stays false.
                    _bIsPhoneNumberSave = (bool)result["IsPhoneNumberSave"];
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

        public bool GetIsPhoneNumberSave()
        {
            return _bIsPhoneNumberSave;
        }
    }
}
