/*
 * Starts FUS over the Obex path. It sends the same type, phone_save and update_binary_type fields
 * as the plain start command, plus a devconinfo string, and receives an integer
 * StartFUS_Obex_Result. UpdateResult parses that value and then sets the wait event shared with
 * the caller. The caller reads the value through GetStartFUS_Obex_Result and can check the base
 * class's command status through GetCommandResult.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSStartFUS_Obex : FUSAbstractCommand
    {
        private int _nType;
        private string _strPhoneSave;
        private int _nUpdateBinaryType;
        private string _strDevconInfo;
        private int _nStartFUS_Obex_Result;

        public FUSStartFUS_Obex(int type, string strPhoneSave, int nUpdateBinaryType, string strDevconinfo, ref AutoResetEvent waitEvent) : base("StartFUS_Obex_Exported", ref waitEvent)
        {
            _nType = type;
            _strPhoneSave = strPhoneSave;
            _nUpdateBinaryType = nUpdateBinaryType;
            _strDevconInfo = strDevconinfo;
            // Zero is the value callers see when the reply is empty or lacks a numeric
            // StartFUS_Obex_Result.
            _nStartFUS_Obex_Result = 0;
        }
        
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("type", _nType);
            cmd.Add("phone_save", _strPhoneSave);
            cmd.Add("update_binary_type", _nUpdateBinaryType);
            cmd.Add("devconinfo", _strDevconInfo);
            return cmd.ToString();
        }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _nStartFUS_Obex_Result = (int)result["StartFUS_Obex_Result"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            _waitEvent.Set();
        }

        public bool GetCommandResult() {
            return _commandResult;
        }

        public int GetStartFUS_Obex_Result() {
            return _nStartFUS_Obex_Result;
        }
    }


}
