/*
 * Sends a display model name, three version strings and a do-not-notify setting, then reads two
 * booleans back: "PopupResult" and "DoNotNotifyResult". The values to send are stored by
 * SetParameters, serialized by ToJsonString and answered through UpdateResult. This is the only
 * command shown that also exposes the base name-and-status check, through GetCommandResult.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSNoticeWindows : FUSAbstractCommand
    {
        private string _displayModelName;
        private string _currentVersion;
        private string _latestVersion;
        private string _latestMRVersion;
        private bool _doNotNotify;

        private bool _bPopupResult;
        private bool _bDoNotNotifyResult;

        public FUSNoticeWindows(ref AutoResetEvent waitEvent) : base("FUSNoticeWindows", ref waitEvent)
        {
            _bPopupResult = false;
            _bDoNotNotifyResult = false;
        }

        /// <summary>
        /// Call this before ToJsonString. Otherwise the string fields are still null when they are
        /// serialized.
        /// </summary>
        public void SetParameters(string displayModelName, string currentVersion, string latestVersion, string latestMRVersion, bool doNotNotify)
        {
            _displayModelName = displayModelName;
            _currentVersion = currentVersion;
            _latestVersion = latestVersion;
            _latestMRVersion = latestMRVersion;
            _doNotNotify = doNotNotify;
        }

        public override string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            jObject.Add("DisplayModelName", _displayModelName);
            jObject.Add("CurrentVersion", _currentVersion);
            jObject.Add("LatestVersion", _latestVersion);
            jObject.Add("LatestMRVersion", _latestMRVersion);
            jObject.Add("DoNotNotify", _doNotNotify);

            return jObject.ToString();
        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    // _commandResult is set here, before the two reads. A reply that passes the
                    // name and "success" check but lacks "PopupResult" therefore still makes
                    // GetCommandResult return true, while both flags keep their earlier values.
                    JObject jObject = CreatedResultJObject(jsonString);
                    _bPopupResult = (bool)jObject["PopupResult"];
                    _bDoNotNotifyResult = (bool)jObject["DoNotNotifyResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        /// <summary>
        /// True only when the reply's response_command is "FUSNoticeWindows" and its response is
        /// "success". For example, a response of "fail" gives false.
        /// </summary>
        public bool GetCommandResult()
        {
            return _commandResult;
        }

        public bool GetPopupResult()
        {
            return _bPopupResult;
        }

        public bool GetDoNotNotifyResult()
        {
            return _bDoNotNotifyResult;
        }
    }
}
