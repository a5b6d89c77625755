/*
 * Sends SendSignalEnterFusObexFail_Exported, leaving serialization and reply handling entirely to
 * the base class.
 */
namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSSendSignalEnterFusObexFail : FUSAbstractCommand
    { 
        public FUSSendSignalEnterFusObexFail(ref AutoResetEvent waitEvent) : base("SendSignalEnterFusObexFail_Exported", ref waitEvent) { }
    }
}
