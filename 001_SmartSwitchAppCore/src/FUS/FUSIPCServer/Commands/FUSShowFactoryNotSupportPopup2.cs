/*
 * Sends ShowFactoryNotSupportPopup2_Exported with the model name added as modelname to the base
 * command object. No reply fields are parsed here, so completion handling is left to the base
 * class.
 */
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowFactoryNotSupportPopup2 : FUSAbstractCommand
    {
        private string _modelName;
        public FUSShowFactoryNotSupportPopup2(string modelName, ref AutoResetEvent waitEvent) : base("ShowFactoryNotSupportPopup2_Exported", ref waitEvent)
        {
            _modelName = modelName;
        }
        
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("modelname", _modelName);
            return cmd.ToString();
        }
    }
}
