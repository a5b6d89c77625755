/*
 * Bindable UI-side mirror of a service sync item, converted in both directions. A constructor and
 * UpdateInfoFromSyncServiceItemInfo copy the service values in, and
 * ConvertSyncItemUIInfo2SyncServiceItemInfo builds a new service object from them. Only the
 * enabled, all-checked and direction values raise change notifications; the target folder and the
 * two folder collections are plain public fields.
 */
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Core.Models;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

// simple wrapper of SyncServiceItemInfo
namespace SmartSwitchApp.Models.OutlookSync
{
    public class SyncItemUIInfo : ListBaseItem
    {
        #region Properties
        private bool _bEnabled;
        public bool bEnabled
        {
            get => _bEnabled;
            set => SetProperty(ref _bEnabled, value);
        }

        private bool _bAllChecked;
        public bool bAllChecked
        {
            get => _bAllChecked;
            set => SetProperty(ref _bAllChecked, value);
        }

        /// <summary>
        /// Plain field, so assigning it raises no change notification for bindings.
        /// </summary>
        public OutlookFolderInfo _targetFolder;

        private int _syncDirection;
        public int syncDirection
        {
            get => _syncDirection;
            set => SetProperty(ref _syncDirection, value);
        }

        /// <summary>
        /// The parameterless constructor fills these with empty collections; the other paths take
        /// whatever collections the service item holds.
        /// </summary>
        public ObservableCollection<OutlookFolderInfo> arrOutlookFolders;
        public ObservableCollection<OutlookFolderInfo> arrSelectedFolders;
        #endregion

        #region Api

        public SyncItemUIInfo()
        {
            // A fresh item starts disabled and unchecked with empty folder lists, while the target
            // folder and direction keep their defaults of null and 0.
            bEnabled = false;
            bAllChecked = false;
            arrOutlookFolders = new ObservableCollection<OutlookFolderInfo>();
            arrSelectedFolders = new ObservableCollection<OutlookFolderInfo>();
        }

        public SyncItemUIInfo(SyncServiceItemInfo info)
        {
            bEnabled = info._bEnabled;
            bAllChecked = info._bAllChecked;
            _targetFolder = info._targetFolder;
            syncDirection = info._syncDirection;
            arrOutlookFolders = info._arrOutlookFolders;
            arrSelectedFolders = info._arrSelectedFolders;
        }

        /// <summary>
        /// Builds a new service object from the current values, passing the target folder and both
        /// folder collections on as they are.
        /// </summary>
        public SyncServiceItemInfo ConvertSyncItemUIInfo2SyncServiceItemInfo()
        {
            return new SyncServiceItemInfo()
            {
                _bEnabled = bEnabled,
                _bAllChecked = bAllChecked,
                _targetFolder = _targetFolder,
                _syncDirection = syncDirection,
                _arrOutlookFolders = arrOutlookFolders,
                _arrSelectedFolders = arrSelectedFolders
            };
        }

        /// <summary>
        /// Overwrites every mirrored value on this instance in place, so bindings on the three
        /// notifying properties refresh, while the plain fields change silently.
        /// </summary>
        public void UpdateInfoFromSyncServiceItemInfo(SyncServiceItemInfo info)
        {
            bEnabled = info._bEnabled;
            bAllChecked = info._bAllChecked;
            _targetFolder = info._targetFolder;
            syncDirection = info._syncDirection;
            arrOutlookFolders = info._arrOutlookFolders;
            arrSelectedFolders = info._arrSelectedFolders;
        }
        #endregion
    }
}
