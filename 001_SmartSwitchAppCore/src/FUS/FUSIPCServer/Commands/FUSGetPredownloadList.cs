/*
 * Requests the predownload list. Each element of the reply's "predownload_infos" array becomes a
 * PredownloadInfo, which is appended to a list created in the constructor. GetPredownloadInfoList
 * returns that list after the wait event is set.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Models.FUS;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal class FUSGetPredownloadList : FUSAbstractCommand
    {
        /// <summary>
        /// Entries are only ever appended here, never cleared. Calling UpdateResult a second time
        /// therefore adds the new entries after the earlier ones.
        /// </summary>
        private List<PredownloadInfo> _predownloadInfos;
        public FUSGetPredownloadList(ref AutoResetEvent waitEvent) : base("GetPredownloadList_Exported", ref waitEvent)
        {
            _predownloadInfos = new List<PredownloadInfo>();
        }

        public override void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                    var jArray_predownloadfiles = jObject["predownload_infos"] as JArray;
                    // If the key is missing or is not an array, the list stays as it was and the
                    // event is still set.
                    if (jArray_predownloadfiles != null)
                    {
                        var predownloadfiles = ((JArray)jArray_predownloadfiles).Children();
                        foreach (var predownloadfile in predownloadfiles)
                        {
                            // A child that is not an object, or that lacks a key, throws. The loop
                            // stops at that point, the entries already added stay in the list, and
                            // the error is logged.
                            var jObj_predownloaded = predownloadfile as JObject;

                            PredownloadInfo predownloadInfo = new PredownloadInfo();
                            predownloadInfo.m_strRegKeyPath = jObj_predownloaded["RegKeyPath"].ToString();
                            predownloadInfo.m_strModelName = jObj_predownloaded["ModelName"].ToString();
                            predownloadInfo.m_strPredownloadPath = jObj_predownloaded["PredownloadPath"].ToString();
                            predownloadInfo.m_bPredownloadCompleted = (bool)jObj_predownloaded["PredownloadCompleted"];
                            predownloadInfo.m_bPredownloadEnable = (bool)jObj_predownloaded["PredownloadEnable"];
                            predownloadInfo.m_strProductCode = jObj_predownloaded["ProductCode"].ToString();
                            predownloadInfo.m_strVersion = jObj_predownloaded["Version"].ToString();

                            _predownloadInfos.Add(predownloadInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent.Set();
        }

        /// <summary>
        /// Returns the same list instance, so any change the caller makes to it also changes this
        /// command's list.
        /// </summary>
        public List<PredownloadInfo> GetPredownloadInfoList()
        {
            return _predownloadInfos;
        }
    }
}
