/*
 * Sends the model name to display in the factory binary update caution view and receives a boolean
 * answer under the FactoryBinaryUpdateCautionViewResult key. ToJsonString adds display_modelname
 * to the base command object. UpdateResult parses the reply, then sets the wait event so the
 * caller can read the answer.
 */
using SmartSwitchApp.Core.Utils.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq; 

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowFactoryBinaryUpdateCautionView : FUSAbstractCommand
    {
        private string _displayModelName;
        /// <summary>
        /// The constructor does not set this field, so it holds the bool default, false, until a
        /// valid reply arrives.
        /// </summary>
        private bool _bViewResult;
        public FUSShowFactoryBinaryUpdateCautionView(string displayModelName, ref AutoResetEvent waitEvent) : base("ShowFactoryBinaryUpdateCautionView_Exported", ref waitEvent)
        {
            _displayModelName = displayModelName;
        }

        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("display_modelname",_displayModelName);
            return cmd.ToString();
        }


        public override void UpdateResult(String jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                try
                {
                    JObject result = CreatedResultJObject(jsonString);
                    _bViewResult = (bool)result["FactoryBinaryUpdateCautionViewResult"];
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex, "");
                }
                
            }

            _waitEvent.Set();
        }

        public bool GetFactoryBinaryUpdateCautionViewResult()
        {
            return _bViewResult;
        }
    }
}
