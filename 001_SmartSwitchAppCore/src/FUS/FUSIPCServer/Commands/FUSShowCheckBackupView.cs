/*
 * Asks for the backup check view for a given update binary type and receives the user's choice as
 * a CHECK_BACKUP_RESULT value. The enum argument is stored as an int and sent as binary_type.
 * UpdateResult overwrites the default with the reply's BackupviewResult and then sets the wait
 * event for the caller.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowCheckBackupView : FUSAbstractCommand
    {
        private int _nUpdateBinaryType;
        private int _nBackupviewResult;
        public FUSShowCheckBackupView(UPDATE_BINARY_TYPE nUpdateBinaryType, ref AutoResetEvent waitEvent) : base("ShowCheckBackupView_Exported" ,ref waitEvent)
        {
            // The default is FUSBACKUP_CONTINUE_BACKUP, value 0, so an empty or unparsable reply
            // is read as continuing with the backup.
            _nBackupviewResult = (int)CHECK_BACKUP_RESULT.FUSBACKUP_CONTINUE_BACKUP;
            _nUpdateBinaryType = (int)nUpdateBinaryType;
        }

        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("binary_type", _nUpdateBinaryType);
            return cmd.ToString();
        }


        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _nBackupviewResult = (int)result["BackupviewResult"];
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

        public int GetBackupViewResult()
        {
            return _nBackupviewResult;
        }
    }
}
