/*
 * Lets the user choose the one Outlook folder that contact or task items sync into, and stores
 * that choice in the settings shell's status. Status is fetched from
 * SyncPreferencesShellPageViewModel by reflection. FillList then builds TargetList and, alongside
 * it, TargetListFolderDisplay for the combo box, with SelectedTargetFolderIndex pointing at the
 * current target in both. When the service raises OnSaveSettingEvent, OnClickOKButton copies the
 * chosen folder into Status, tells the service if it changed, and hands Status back to the shell.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Sync
{
    public class SyncPreferencesSelectTargetViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IOutlookSyncService _outlookSyncService;
        private readonly IUIThreadService _uiThreadService;

        private SyncItemUIInfo _status;
        private string _syncPreferencesSelectTargetTitle;
        private string _syncPreferencesSelectTargetDescription;
        /// <summary>
        /// Set by SetSyncItemType; decides the FillList branch and which status the shell calls
        /// read and write.
        /// </summary>
        SyncItemType _syncIemType;
        /// <summary>
        /// Indexes both TargetList and TargetListFolderDisplay; -1 means no listed folder is
        /// chosen.
        /// </summary>
        private int _selectedTargetFolderIndex;
        public List<SyncFolderItem> TargetList { get; set; }
        private ObservableCollection<string> targetListFolderDisplay;

        public SyncPreferencesSelectTargetViewModel(
            INavigationService navigationService,
            IOutlookSyncService outlookSyncService,
            IUIThreadService uiThreadService)
        {
            _navigationService = navigationService;
            _outlookSyncService = outlookSyncService;
            _uiThreadService = uiThreadService;
            InitializeBase();
        }
        protected override void Initialize()
        {
            TargetList = [];
            // Use TargetListFolderDisplay because Folder Name and FolderPath should be displayed separated at the ComboxBox
            TargetListFolderDisplay = [];
            _outlookSyncService.OnSaveSettingEvent += OnClickOKButton;
        }
        protected override void Uninitialize()
        {
            _outlookSyncService.OnSaveSettingEvent -= OnClickOKButton;
            base.Uninitialize();
        }

        /// <summary>
        /// Only Contact gets contact wording. Every other type, Calendar included, uses the to-do
        /// title and task wording. Clearing TargetList drops folders left over from an earlier
        /// type.
        /// </summary>
        public void SetSyncItemType(SyncItemType syncItemType)
        {
            _syncIemType = syncItemType;
            SyncPreferencesSelectTargetTitle = syncItemType == SyncItemType.Contact ? "MNU_Contact".GetLocalized() : "MNU_TodoString".GetLocalized();
            SyncPreferencesSelectTargetDescription =
                string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_SelectTheSyncFolder3".GetLocalized(),
                (syncItemType == SyncItemType.Contact) ? "MNU_Contact".GetLocalized() : "MNU_Task".GetLocalized(),
                "MNU_Outlook".GetLocalized());
            SyncPreferencesSelectTargetDescription += "\n";
            SyncPreferencesSelectTargetDescription = SyncPreferencesSelectTargetDescription + string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "MSG_SyncDeviceItem".GetLocalized(), (syncItemType == SyncItemType.Contact) ? "MNU_Contact".GetLocalized() : "MNU_Task".GetLocalized());

            TargetList.Clear();
        }
        /// <summary>
        /// fill target folder list
        /// </summary>
        public void FillList()
        {
            // Reads Status without a null check, so GetCurrentSyncUIStatusFromSyncPrefShell must
            // have set it first. For contacts and tasks, every folder is listed when bAllChecked
            // is set, else only the selected ones. Example: folders A, B, C with target B give
            // index 1; an empty or unmatched target gives 0; no folders leaves -1.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                TargetList.Clear();
                TargetListFolderDisplay.Clear();

                ObservableCollection<OutlookFolderInfo> selectedFolders = [];
                ObservableCollection<OutlookFolderInfo> allFolders = [];
                bool allChecked = false;
                string SelectedFullPath = "";

                selectedFolders = Status.arrSelectedFolders;
                allChecked = Status.bAllChecked;
                allFolders = Status.arrOutlookFolders;

                // for contact or Todo
                if (_syncIemType == SyncItemType.Contact || _syncIemType == SyncItemType.Task)
                {
                    if (Status._targetFolder.strFolderPath != null)
                    {
                        SelectedFullPath = Status._targetFolder.strFolderPath;
                    }

                    ObservableCollection<OutlookFolderInfo> folderCollection = allChecked ? allFolders : selectedFolders;

                    // SelectedTargetFolderIndex = -1 means none of the listed folders is the target folder.
                    SelectedTargetFolderIndex = -1;

                    // Add Items
                    int index = 0;
                    foreach (OutlookFolderInfo folderInfo in folderCollection)
                    {
                        TargetList.Add(new SyncFolderItem { Folder = folderInfo });
                        GetFolderPathDisplay(folderInfo);
                        if (SelectedFullPath.Length > 0 && folderInfo.strFolderPath == SelectedFullPath)
                        {
                            SelectedTargetFolderIndex = index;
                        }
                        index++;
                    }

                    // Select item
                    if ((SelectedTargetFolderIndex == -1) && TargetList.Count > 0)
                    {
                        SelectedTargetFolderIndex = 0;
                    }

                }
                // for Calendar
                else if (_syncIemType == SyncItemType.Calendar)
                {
                    // Calendar lists every folder but adds no display strings and leaves
                    // SelectedTargetFolderIndex unchanged. Other types add nothing.
                    foreach (OutlookFolderInfo folderInfo in allFolders)
                    {
                        TargetList.Add(new SyncFolderItem { Folder = folderInfo });
                    }
                }
            });
        }
        public void NavigateToPage(Type page, object? parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }
        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }
        /// <summary>
        /// Appends one display entry, so it must follow the matching TargetList.Add to keep indexes
        /// aligned. Double backslashes are removed and single ones become '&gt;': name Contacts
        /// with path \\Mailbox\Contacts shows as Contacts  (Mailbox&gt;Contacts).
        /// </summary>
        public void GetFolderPathDisplay(OutlookFolderInfo folderItem)
        {
            TargetListFolderDisplay.Add(folderItem.strFolderName + "  ("
                + folderItem.strFolderPath.Replace("\\\\", "").Replace("\\", ">")
                + ")");
        }
        /// <summary>
        /// Same reflective lookup as the folder page, but it only replaces Status; FillList must be
        /// called separately.
        /// </summary>
        public void GetCurrentSyncUIStatusFromSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IServiceProvider serviceProvider = App.Current.Scope.ServiceProvider;
                Type type = typeof(SyncPreferencesShellPageViewModel);
                ViewModelBase parentPage = serviceProvider.GetService(type) as ViewModelBase;
                if (parentPage != null)
                {
                    MethodInfo getStatusMethod = type.GetMethod("GetCurrentUIStatus");
                    if (getStatusMethod != null)
                    {
                        Status = (SyncItemUIInfo)getStatusMethod.Invoke(parentPage, [_syncIemType]);
                    }
                }
            });
        }
        /// <summary>
        /// If the shell view model or its SetCurrentUIStatus method can't be found, nothing is
        /// passed.
        /// </summary>
        public void SetCurrentSyncUIStatusToSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IServiceProvider serviceProvider = App.Current.Scope.ServiceProvider;
                Type type = typeof(SyncPreferencesShellPageViewModel);
                ViewModelBase parentPage = serviceProvider.GetService(type) as ViewModelBase;

                if (parentPage != null)
                {
                    MethodInfo setStatusMethod = type.GetMethod("SetCurrentUIStatus");
                    if (setStatusMethod != null)
                    {
                        setStatusMethod.Invoke(parentPage, [_syncIemType, Status]);
                    }
                }
            });
        }
        /// <summary>
        /// An index outside TargetList, such as -1, leaves the target as it is. A folder with a
        /// different path becomes the target, and the converted settings go to the service at once.
        /// In every case Status is then handed back to the shell.
        /// </summary>
        private void OnClickOKButton()
        {
            if (SelectedTargetFolderIndex >= 0 && SelectedTargetFolderIndex < TargetList.Count)
            {
                OutlookFolderInfo folderInfo = TargetList[SelectedTargetFolderIndex].Folder;
                if (folderInfo.strFolderPath != Status._targetFolder.strFolderPath)
                {
                    Status._targetFolder = folderInfo;
                    _outlookSyncService.UpdateSyncUISetting(_syncIemType, Status.ConvertSyncItemUIInfo2SyncServiceItemInfo());
                }
            }

            SetCurrentSyncUIStatusToSyncPrefShell();
        }

        #region Properties
        public SyncItemUIInfo Status { get => _status; set => SetProperty(ref _status, value); }
        public string SyncPreferencesSelectTargetTitle { get => _syncPreferencesSelectTargetTitle; private set => SetProperty(ref _syncPreferencesSelectTargetTitle, value); }
        public string SyncPreferencesSelectTargetDescription { get => _syncPreferencesSelectTargetDescription; private set => SetProperty(ref _syncPreferencesSelectTargetDescription, value); }
        public int SelectedTargetFolderIndex { get => _selectedTargetFolderIndex; set => SetProperty(ref _selectedTargetFolderIndex, value); }
        public ObservableCollection<string> TargetListFolderDisplay { get => targetListFolderDisplay; set => SetProperty(ref targetListFolderDisplay, value); }
        #endregion
    }
}
