/*
 * Starts the FUS process by sending a type code, a phone save string and an update binary type,
 * and receives a boolean StartFUS_Result. ToJsonString adds the three values to the base command
 * object. UpdateResult parses the reply and then sets the shared wait event, which the caller
 * waits on before calling GetStartFUS_Result.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSStartFUS : FUSAbstractCommand
    {
        private int _nType;
        private string _strPhoneSave;
        private int _nUpdateBinaryType;
        /// <summary>
        /// This field holds a bool and starts false, which is what GetStartFUS_Result returns after
        /// an empty or malformed reply.
        /// </summary>
        private bool _nStartFUS_Result;
        public FUSStartFUS(int type, string strPhoneSave, int nUpdateBinaryType, ref AutoResetEvent waitEvent) : base("StartFUS_Exported", ref waitEvent)
        {
            _nType = type;
            _strPhoneSave = strPhoneSave;
            _nUpdateBinaryType = nUpdateBinaryType;
            _nStartFUS_Result = false;
        }

        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("type", _nType);
            cmd.Add("phone_save", _strPhoneSave);
            cmd.Add("update_binary_type", _nUpdateBinaryType);
            return cmd.ToString();
        }

        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _nStartFUS_Result = (bool)result["StartFUS_Result"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }
            _waitEvent.Set();
        }

        public bool GetStartFUS_Result()
        {
            return _nStartFUS_Result;
        }
    }


}
