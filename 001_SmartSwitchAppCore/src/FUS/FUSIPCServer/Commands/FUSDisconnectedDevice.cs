/*
 * Sends only its command name and uses the base reply handling unchanged.
 */
namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSDisconnectedDevice : FUSAbstractCommand
    {
        public FUSDisconnectedDevice(ref AutoResetEvent waitEvent) : base("FUS_DisconnectedDevice", ref waitEvent)
        {
        }
    }
}
