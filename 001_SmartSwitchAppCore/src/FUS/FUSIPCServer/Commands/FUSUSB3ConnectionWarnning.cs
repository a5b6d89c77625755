/*
 * Sends SetUSB3ConnectionWarnning_Exported, relying on base-class serialization and reply
 * handling.
 */
namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSUSB3ConnectionWarnning : FUSAbstractCommand
    {
        public FUSUSB3ConnectionWarnning(ref AutoResetEvent waitEvent) : base("SetUSB3ConnectionWarnning_Exported", ref waitEvent) { }
    }
}
