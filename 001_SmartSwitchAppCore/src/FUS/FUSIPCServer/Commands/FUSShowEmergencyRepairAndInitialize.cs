/*
 * Drives the emergency repair and initialize popup as a round trip. The request sends the menu,
 * the connection flag, both versions and an extra action code. The reply may change the menu and
 * the extra action as well as return a yes/no result. UpdateResult writes the updated values back
 * into the fields used for the request, then sets the wait event. GetPopupResult hands them to the
 * caller through ref parameters.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowEmergencyRepairAndInitialize : FUSAbstractCommand
    {
        private int _menu;
        private bool _bDeviceConnected;
        private string _strCurrentVersion;
        private string _strInitialVersion;
        private int _extraAction;
        private bool _bPopupResult;

        public FUSShowEmergencyRepairAndInitialize(int menu, bool bDeviceConnected, string strCurrentVersion, string strInitialVersion, int extraAction, ref AutoResetEvent waitEvent) : base("ShowEmergencyRepairAndInitialize_Exported", ref waitEvent)
        {
            _menu = menu;
            _bDeviceConnected = bDeviceConnected;
            _strCurrentVersion = strCurrentVersion;
            _strInitialVersion = strInitialVersion;
            _extraAction = extraAction;
            _bPopupResult = false;
        }
 
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("menu", _menu);
            cmd.Add("device_connected", _bDeviceConnected);
            cmd.Add("current_version", _strCurrentVersion);
            cmd.Add("initial_version", _strInitialVersion);
            cmd.Add("extra_action", _extraAction);
            return cmd.ToString();
        }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    // The three reads run in order inside one try, so if a later key is missing or
                    // of the wrong type, the earlier fields are already overwritten. For example,
                    // a reply with UpdatedMenu but no UpdatedExtraAction updates the menu, keeps
                    // the sent extraAction and leaves PopupResult false.
                    _menu = (int)result["UpdatedMenu"];
                    _extraAction = (int)result["UpdatedExtraAction"];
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

        public bool GetPopupResult(ref int menu, ref int extraAction)
        {
            menu = _menu;
            extraAction = _extraAction;
            return _bPopupResult;
        }
    }
}
