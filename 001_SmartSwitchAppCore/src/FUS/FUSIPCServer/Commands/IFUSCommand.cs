/*
 * A command serializes to JSON, takes a JSON result, or records failure.
 */
namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal interface IFUSCommand
    {
        string ToJsonString();
        void UpdateResult(string jsonString);
        void CommandFailed();
    }
}
