/*
 * Sends only the command name and keeps the boolean from the reply's "IsContinueBackupFlgFromWeb"
 * key, which GetRequestReult returns once the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Models.FUS;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSContinueBackupFlgFromWeb : FUSAbstractCommand
    {
        private bool _isContinueBackupFlgFromWeb;
        public FUSContinueBackupFlgFromWeb(ref AutoResetEvent waitEvent) : base("ContinueBackupFlgFromWeb_Exported", ref waitEvent)
        {

        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    // This value is read whether or not the response was "success". A missing or
                    // non-boolean value throws and is logged, and the flag stays false.
                    _isContinueBackupFlgFromWeb = (bool)jObject["IsContinueBackupFlgFromWeb"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        public bool GetRequestReult()
        {
            return _isContinueBackupFlgFromWeb;
        }
    }
}
