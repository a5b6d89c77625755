/*
 * Sends SetCallerProgram_Exported with param_1 fixed at 5 on every call. GetCommandResult exposes
 * the base class's _commandResult after the reply.
 */
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSSetCallerProgram : FUSAbstractCommand
    {       
        public FUSSetCallerProgram(ref AutoResetEvent waitEvent) : base("SetCallerProgram_Exported", ref waitEvent) { }

        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("param_1", 5);
            return cmd.ToString();
        }

        public bool GetCommandResult()
        {
            return _commandResult;
        }
    }


}
