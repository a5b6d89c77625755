/*
 * Issues ShowOdeCryptCheckPopup_Exported, using base-class serialization and reply handling
 * unchanged.
 */
namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSShowOdeCryptCheckPopup : FUSAbstractCommand
    {
        public FUSShowOdeCryptCheckPopup(ref AutoResetEvent waitEvent) : base("ShowOdeCryptCheckPopup_Exported", ref waitEvent) { }
    }
}
