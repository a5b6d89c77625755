/*
 * Sends SetPredownloadStatus_Exported with a single predownload_on boolean added to the base
 * command object. No reply fields are read here, so result handling is left to the base class.
 */
using SmartSwitchApp.Core.Models.FUS;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSSetPredownloadStatus : FUSAbstractCommand
    {
        private bool _bPredownload;

        public FUSSetPredownloadStatus(bool bPredownload, ref AutoResetEvent waitEvent) : base("SetPredownloadStatus_Exported", ref waitEvent)
        {
            _bPredownload = bPredownload;
        }
    
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("predownload_on", _bPredownload);
            return cmd.ToString();
        }
    }
}
