/*
 * Shows the factory update version popup by sending the display name with the current and latest
 * versions, then waits for a boolean PopupResult. The three strings go into the base command
 * object under display_name, current_version and latest_version. UpdateResult parses the reply and
 * then releases the caller through the shared wait event.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowFactoryCheckUpdateVersionPopup : FUSAbstractCommand
    {
        private string _strDisplayModelName;
        private string _strCurrentVersion;
        private string _strLatestVersion;
        /// <summary>
        /// The constructor leaves this at its default, false. GetPopupResult returns that value
        /// after an empty reply or a failed parse.
        /// </summary>
        private bool _bPopupResult;
        public FUSShowFactoryCheckUpdateVersionPopup(string strDisplayModelName, string strCurrentVersion, string strLatestVersion, ref AutoResetEvent waitEvent) : base("ShowFactoryCheckUpdateVersionPopup_Exported", ref waitEvent)
        {
            _strDisplayModelName = strDisplayModelName;
            _strCurrentVersion = strCurrentVersion;
            _strLatestVersion = strLatestVersion;
        }
        
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("display_name", _strDisplayModelName);
            cmd.Add("current_version", _strCurrentVersion);
            cmd.Add("latest_version", _strLatestVersion);
            return cmd.ToString();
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
