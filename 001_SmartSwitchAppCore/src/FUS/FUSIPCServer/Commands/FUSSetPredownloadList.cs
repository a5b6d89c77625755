/*
 * Serializes a predownload on/off flag and a list of PredownloadInfo records into the
 * SetPredownloadList_Exported command. The constructor stores the list by reference and
 * ToJsonString reads it only when it runs, so changes made to the list in between are what gets
 * sent.
 */
using SmartSwitchApp.Core.Models.FUS;
using Newtonsoft.Json.Linq;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    class FUSSetPredownloadList: FUSAbstractCommand
    {
        private bool _bPreDownloadState;
        private List<PredownloadInfo> _predownloadInfos;
        public FUSSetPredownloadList(bool bPreDownloadState, List<PredownloadInfo> infos, ref AutoResetEvent waitEvent) : base("SetPredownloadList_Exported", ref waitEvent)
        {
            _bPreDownloadState = bPreDownloadState;
            _predownloadInfos = infos;
        }
       
        public override string ToJsonString()
        {
            JObject cmd = CreateCommandJObject();
            cmd.Add("predownload_on", _bPreDownloadState);
            JArray array = new JArray();
            // Each record becomes one JSON object with seven named fields, in list order. An empty
            // list sends an empty array, while a null list throws here.
            foreach (var info in _predownloadInfos)
            {
                JObject obj = new JObject();
                obj.Add("RegKeyPath", info.m_strRegKeyPath);
                obj.Add("ModelName", info.m_strModelName);
                obj.Add("PredownloadPath", info.m_strPredownloadPath);
                obj.Add("PredownloadCompleted", info.m_bPredownloadCompleted);
                obj.Add("PredownloadEnable", info.m_bPredownloadEnable);
                obj.Add("ProductCode", info.m_strProductCode);
                obj.Add("Version", info.m_strVersion);
                array.Add(obj);
            }
            cmd.Add("predownload_infos", array);
            return cmd.ToString();
        }
    }
}
