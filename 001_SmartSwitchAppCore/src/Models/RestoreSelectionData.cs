/*
 * Carries one restore run's choices from the screens to the code that starts the restore. A fresh
 * instance has empty lists, empty strings and a new message period, so readers can iterate or
 * concatenate without null checks.
 */
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// Everything chosen for one restore run (the restore twin of BackupSelectionData); the
    /// constructor makes every list non-null and every string empty.
    /// </summary>
    public class RestoreSelectionData
    {
        public RestoreActionType ActionType { get; set; }
        public string BackupFolderPath { get; set; }
        public string BackupName { get; set; }
        public string UserInputName { get; set; }
        public List<int> ListSelectedCategories { get; set; }
        public List<int> ListBnRSupported { get; set; }
        public List<SContactItem> ContactAccounts { get; set; }
        public MessagePeriodsItem MessagePeriod { get; set; }
        public List<int> ListSamsungApps { get; set; }

        /// <summary>
        /// Names joined by the caller, each followed by its separator.
        /// </summary>
        public string ListAdaptiveApps { get; set; }
        /// <summary>
        /// The app ID and watch backup ID lists are stored as strings, like ListAdaptiveApps, not
        /// as lists.
        /// </summary>
        public string ListAppIDs { get; set; }
        public string ListWatchBackupIds { get; set; }
        public List<int> ListSubSettings { get; set; }
        public List<SFile> MultiSelectedFiles { get; set; }
        public List<int> MediaOriginTypeSelected { get; set; }
        /// <summary>
        /// Left unset by the constructor, as ActionType is. It is assigned only where a manual
        /// restore is made.
        /// </summary>
        public SManualRestoreInfo ManualItemInfo { get; set; }
        public List<CSVMappingSetting> CSVMapSettings { get; set; }

        /// <summary>
        /// Every list and string member gets a value here, except ManualItemInfo and ActionType.
        /// </summary>
        public RestoreSelectionData()
        {
            BackupFolderPath = "";
            BackupName = "";
            UserInputName = "";
            ListSelectedCategories = new List<int>();
            ListBnRSupported = new List<int>();
            ContactAccounts = new List<SContactItem>();
            MessagePeriod = new MessagePeriodsItem();
            ListSamsungApps = new List<int>();
            ListAdaptiveApps = "";
            ListAppIDs = "";
            ListWatchBackupIds = "";
            ListSubSettings = new List<int>();
            MultiSelectedFiles = new List<SFile>();
            MediaOriginTypeSelected = new List<int>();
            CSVMapSettings = new List<CSVMappingSetting>();
        }
    }
}
