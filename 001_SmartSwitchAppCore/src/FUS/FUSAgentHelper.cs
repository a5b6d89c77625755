/*
 * Tracks, in one static field shared by every instance, whether an agent update is known to be
 * available, and asks the pipe service to show the update message box, logging through the
 * supplied FUSBase. Creating any instance resets the shared flag to unknown. Call
 * SetNeedAgentUpdate after the last construction, or the value it set is lost.
 */
using System.Runtime.Versioning;

namespace SmartSwitchApp.Core.FUS
{
    [SupportedOSPlatform("windows")]
    internal class FUSAgentHelper
    {
        private readonly FUSBase _fusBase;
        /// <summary>
        /// Static, so all instances read and write the same value; it stays unknown until
        /// SetNeedAgentUpdate runs.
        /// </summary>
        private static AGENT_UPDATE_CHECK AgentUpdateAvailable = AGENT_UPDATE_CHECK.AGENT_UPDATE_UNKNOWN;

        public FUSAgentHelper(FUSBase fusBase)
        {
            _fusBase = fusBase;
            AgentUpdateAvailable = AGENT_UPDATE_CHECK.AGENT_UPDATE_UNKNOWN;
        }

        public void SetNeedAgentUpdate(bool bAgentUpdate)
        {
            if (bAgentUpdate)
            {
                AgentUpdateAvailable = AGENT_UPDATE_CHECK.AGENT_UPDATE_AVAIL;
            }
            else
            {
                AgentUpdateAvailable = AGENT_UPDATE_CHECK.AGENT_UPDATE_NOT_AVAIL;
            }
        }


        public bool FUSShowAgentUpdateNotiBox()
        {
            _fusBase.FUSLoger(" FUSShowAgentUpdateNotiBox");
            // The result comes straight from the pipe service and is passed back unchanged.
            bool bRet = FUSIPCServer.FUSPipeService.ShowAgentUpdateMessageBox_Exported();
            _fusBase.FUSLoger($"FUSShowAgentUpdateNotiBox Return => {bRet}");
            return bRet;
        }

        public AGENT_UPDATE_CHECK GetNeedAgentUpdate()
        {
            return AgentUpdateAvailable;
        }
    }
}
