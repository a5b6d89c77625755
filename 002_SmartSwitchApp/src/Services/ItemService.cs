/*
 * Holds the shared backup/restore state for the screens that use this service: an int action code,
 * -1 until SetCurrentBnRAction is called, plus one backup and one restore selection object.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    public class ItemService : IItemService, IDependencyInjection
    {
        private RestoreSelectionData SelectionData4Restore;
        private BackupSelectionData SelectionData4Backup;
        private int CurrentBnRAction;
        public ItemService()
        {
            CurrentBnRAction = -1;
            SelectionData4Restore = new RestoreSelectionData();
            SelectionData4Backup = new BackupSelectionData();
        }

        public void SetCurrentBnRAction(int action)
        {
            CurrentBnRAction = action;
        }

        public int GetCurrentBnRAction()
        {
            return CurrentBnRAction;
        }

        public BackupSelectionData ResetSelectionData4Backup()
        {
            // A fresh object replaces the stored one; callers that kept the previous reference
            // keep editing the discarded instance, so they must use the returned or re-fetched
            // object.
            SelectionData4Backup = new BackupSelectionData();
            return SelectionData4Backup;
        }

        public BackupSelectionData GetSelectionData4Backup()
        {
            return SelectionData4Backup;
        }

        public RestoreSelectionData ResetSelectionData4Restore()
        {
            // Same replacement rule as the backup reset: references obtained earlier from
            // GetSelectionData4Restore no longer reach the stored data.
            SelectionData4Restore = new RestoreSelectionData();
            return SelectionData4Restore;
        }

        public RestoreSelectionData GetSelectionData4Restore()
        {
            return SelectionData4Restore;
        }
    }
}
