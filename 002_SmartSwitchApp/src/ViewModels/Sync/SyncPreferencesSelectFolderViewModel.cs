/*
 * Lets the user pick which Outlook folders sync for one item type (calendar, contact or to-do) and
 * keeps that choice in the settings shell's status. SetSyncItemType fixes the type,
 * GetCurrentSyncUIStatusFromSyncPrefShell fetches a SyncItemUIInfo from
 * SyncPreferencesShellPageViewModel by reflection, and FillList turns it into checkable
 * FolderItems. Checkbox toggles change only FolderItems and SelectCount until
 * UpdateSelectedFolderNTargetFolder copies the checked folders and a matching target folder into
 * Status and hands it to the shell. Two service events drive that flow: one triggers the
 * write-back and one refreshes the list after an Outlook folder reload.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;
using SmartSwitchApp.Models;
using SmartSwitchApp.Models.OutlookSync;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Sync
{
    public class SyncPreferencesSelectFolderViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IOutlookSyncService _outlookSyncService;
        private readonly IUIThreadService _uiThreadService;

        /// <summary>
        /// Set by SetSyncItemType; it selects which status the shell calls read and write and which
        /// folders the service reloads.
        /// </summary>
        SyncItemType _syncItemType;
        private int _selectCount;
        /// <summary>
        /// Null until fetched from the shell; FillList and the write-back paths treat null as
        /// nothing loaded.
        /// </summary>
        private SyncItemUIInfo _status;
        private string _syncPreferencesSelectFolderTitle;
        private string _syncPreferencesSelectFolderDescription;
        private ObservableCollection<SyncFolderItem> _folderItems;
        private bool _isSelectAll;
        private Visibility _isShowLoading = Visibility.Collapsed;

        public SyncPreferencesSelectFolderViewModel(
            INavigationService navigationService,
            IOutlookSyncService outlookSyncService,
            IUIThreadService uiThreadService
        )
        {
            _navigationService = navigationService;
            _outlookSyncService = outlookSyncService;
            _uiThreadService = uiThreadService;
            InitializeBase();
        }

        protected override void Initialize()
        {
            FolderItems = [];

            // OnClickOKButton also runs on this service event, so the checkbox state reaches the
            // shell without the OK path of this page.
            _outlookSyncService.OnPrevSaveSettingEvent += OnClickOKButton;
            _outlookSyncService.OnOutlookFolderReLoadedEvent += OnOutlookFolderReLoadedEvent;
        }
        protected override void Uninitialize()
        {
            _outlookSyncService.OnPrevSaveSettingEvent -= OnClickOKButton;
            _outlookSyncService.OnOutlookFolderReLoadedEvent -= OnOutlookFolderReLoadedEvent;
            base.Uninitialize();
        }
        
        /// <summary>
        /// Calendar and Contact get their own label and every other type uses the to-do label. The
        /// type is stored too, so this must run before the status is fetched.
        /// </summary>
        public void SetSyncItemType(SyncItemType syncItemType)
        {
            string SigifiedName = syncItemType switch
            {
                SyncItemType.Calendar => "MNU_Schedule1".GetLocalized(),
                SyncItemType.Contact => "MNU_Contact".GetLocalized(),
                _ => "MNU_TodoString".GetLocalized()
            };

            _syncItemType = syncItemType;
            SyncPreferencesSelectFolderTitle = SigifiedName;
            SyncPreferencesSelectFolderDescription = string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_SelectTheSyncFolder".GetLocalized(), "MNU_Outlook".GetLocalized(), SigifiedName);
            SyncPreferencesSelectFolderDescription += "\n";
            SyncPreferencesSelectFolderDescription += string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_SelectTheSyncFolder2".GetLocalized(), SigifiedName);
        }
        /// <summary>
        /// Every available folder becomes an item, checked when Status.arrSelectedFolders contains
        /// it. Example: 3 folders with 2 selected give SelectCount 2 and IsSelectAll false; with no
        /// folders, 0 == 0 makes IsSelectAll true. A null Status empties the list and resets both
        /// values.
        /// </summary>
        private void FillList()
        {
            int nCheckedCount = 0;
            FolderItems.Clear();
            if (Status == null)
            {
                SelectCount = 0;
                IsSelectAll = false;
                return;
            }

            foreach (OutlookFolderInfo folder in Status.arrOutlookFolders)
            {
                if (Status.arrSelectedFolders.Contains(folder))
                {
                    nCheckedCount++;
                    FolderItems.Add(new SyncFolderItem { Folder = folder, Selected = true });
                }
                else
                {
                    FolderItems.Add(new SyncFolderItem { Folder = folder, Selected = false });
                }
            }

            if (FolderItems.Count > 0)
            {
                FolderItems.Last().IsLastItem = true;
            }

            SelectCount = nCheckedCount;
            IsSelectAll = SelectCount == FolderItems.Count;
        }

        /// <summary>
        /// The new IsSelectAll value is applied to every item, so the count becomes all or zero
        /// without a recount.
        /// </summary>
        public void SelectAllChanged()
        {
            IsSelectAll = !IsSelectAll;
            foreach (SyncFolderItem folderItem in FolderItems)
            {
                folderItem.Selected = IsSelectAll;
            }
            SelectCount = IsSelectAll ? FolderItems.Count : 0;
        }
        /// <summary>
        /// Flips the item's Selected flag itself, so callers pass it unchanged, and moves
        /// SelectCount by one. Example: 4 items with 3 checked, toggling the unchecked one gives 4
        /// and IsSelectAll true.
        /// </summary>
        public void SelectItemChanged(SyncFolderItem folderItem)
        {
            int nCheckedCount = SelectCount;
            if (folderItem.Selected)
            {
                nCheckedCount--;
                folderItem.Selected = false;
            }
            else
            {
                nCheckedCount++;
                folderItem.Selected = true;
            }
            SelectCount = nCheckedCount;
            IsSelectAll = SelectCount == FolderItems.Count;
        }

        /// <summary>
        /// The reload runs on a thread-pool thread after a 100 ms pause and is not awaited. The
        /// list refresh and hiding the indicator happen in OnOutlookFolderReLoadedEvent.
        /// </summary>
        public void ReloadOutlookFolder()
        {
            IsShowLoading = Visibility.Visible;
            Task.Run(async () =>
            {
                await Task.Delay(100);
                SyncServiceItemInfo item = new()
                {
                    _bEnabled = true,
                    _bAllChecked = true,
                };
                _outlookSyncService.ReloadOutlookFolder(_syncItemType, item, true);
            });
        }
        /// <summary>
        /// The event's status and refresh flag are ignored; the status is re-read from the shell,
        /// which also refills the list.
        /// </summary>
        private void OnOutlookFolderReLoadedEvent(SyncServiceUIStatus status, bool isRefresh)
        {
            _ = _uiThreadService.UpdateUIThreadAsync(() =>
            {
                GetCurrentSyncUIStatusFromSyncPrefShell();
                IsShowLoading = Visibility.Collapsed;
            });
        }
        public void NavigateToPage(Type page, object? parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }

        /// <summary>
        /// Resolves SyncPreferencesShellPageViewModel from the app scope's service provider and
        /// calls its public GetCurrentUIStatus by name with the item type. The result replaces
        /// Status and FillList rebuilds the checkboxes. If the view model isn't found as a
        /// ViewModelBase or the method isn't found, nothing changes.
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
                        Status = (SyncItemUIInfo)getStatusMethod.Invoke(parentPage, [_syncItemType]);
                        FillList();
                    }
                }
            });
        }

        /// <summary>
        /// Status is brought up to date with the checkboxes first, so the shell's
        /// SetCurrentUIStatus receives the current selection.
        /// </summary>
        public void SetCurrentSyncUIStatusToSyncPrefShell()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                UpdateSelectedItemToCurrentUIStatus();
                IServiceProvider serviceProvider = App.Current.Scope.ServiceProvider;
                Type type = typeof(SyncPreferencesShellPageViewModel);
                ViewModelBase parentPage = serviceProvider.GetService(type) as ViewModelBase;

                if (parentPage != null)
                {
                    MethodInfo setStatusMethod = type.GetMethod("SetCurrentUIStatus");
                    if (setStatusMethod != null)
                    {
                        setStatusMethod.Invoke(parentPage, [_syncItemType, Status]);
                    }
                }
            });
        }
        /// <summary>
        /// Checked folders are collected in list order into a new collection. With a null Status
        /// that collection is dropped.
        /// </summary>
        private void UpdateSelectedItemToCurrentUIStatus()
        {
            ObservableCollection<OutlookFolderInfo> selectedFolderList = [];
            foreach (SyncFolderItem folderItem in FolderItems)
            {
                if (folderItem.Selected)
                {
                    selectedFolderList.Add(folderItem.Folder);
                }
            }

            if (Status == null)
            {
                return;
            }
            Status.arrSelectedFolders = selectedFolderList;
            UpdateTargetFolderInfo(_syncItemType, selectedFolderList);
        }

        /// <summary>
        /// Keeps Status._targetFolder if its path equals a selected folder's path. Otherwise the
        /// first selected folder becomes the target, or a newly constructed OutlookFolderInfo when
        /// none is selected. Example: selected A and B with target C makes A the target.
        /// </summary>
        private void UpdateTargetFolderInfo(SyncItemType type, ObservableCollection<OutlookFolderInfo> selectedFolderList)
        {
            if (Status == null)
            {
                return;
            }

            foreach (var item in selectedFolderList)
            {
                if (Status._targetFolder.strFolderPath == item.strFolderPath)
                {
                    return;
                }
            }

            OutlookFolderInfo folderItem = new();
            if (selectedFolderList.Count > 0)
            {
                folderItem = selectedFolderList[0];
            }

            Status._targetFolder = folderItem;
        }

        /// <summary>
        /// Runs on a thread-pool thread because ShowNoSelectedTargetFolder can block until an alert
        /// is closed. It goes back only when that check shows no alert.
        /// </summary>
        public virtual void NavigateGoBack()
        {
            _ = Task.Run(async () =>
            {
                _uiThreadService.UpdateUIThread(() =>
                {
                    OnClickOKButton();
                });
                // OnClickOKButton is queued to the UI thread; the delay gives it a chance to run
                // before the target folder is checked.
                await Task.Delay(100);
                if (!ShowNoSelectedTargetFolder())
                {
                    _uiThreadService.UpdateUIThread(() =>
                    {
                        _navigationService.GoBack();
                    });
                }
            });
        }

        /// <summary>
        /// When Status has sync enabled and all-checked set but fewer folders are selected than
        /// exist, the full folder list becomes the selection and the checkboxes are refilled. In
        /// every case the selection and target folder then go back to the shell.
        /// </summary>
        private void OnClickOKButton()
        {
            if (Status != null)
            {
                if (Status.bEnabled && Status.bAllChecked && Status.arrSelectedFolders.Count < Status.arrOutlookFolders.Count)
                {
                    Status.arrSelectedFolders = Status.arrOutlookFolders;
                    FillList();
                }
            }
            UpdateSelectedFolderNTargetFolder();
        }

        /// <summary>
        /// A null Status makes the bEnabled test false, so no alert is shown.
        /// </summary>
        private bool ShowNoSelectedTargetFolder()
        {
            if (Status?.bEnabled == true && string.IsNullOrEmpty(Status?._targetFolder.strFolderPath))
            {
                ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized());
                return true;
            }
            return false;
        }
        /// <summary>
        /// Wrapping Fuction to popup ContentDialog 
        /// </summary>
        private int ShowAlertNoticePopup(string noticeText)
        {
            return (int)ShowNoticePopup("MNU_Alert1".GetLocalized(), noticeText, "MNU_Confirm".GetLocalized());
        }

        /// <summary>
        /// Method to popup ContentDialog
        /// </summary>
        /// <param name="title">title of ConentDialog</param>
        /// <param name="noticeText">notice Text </param>
        /// <param name="primaryButtonText">Primary Button Text </param>
        /// <returns>Primary if the primary button was pressed, otherwise None</returns>
        private ContentDialogResult ShowNoticePopup(string Title, string noticeText, string primaryButtonText)
        {
            ContentDialogResult result = ContentDialogResult.None;
            // The calling thread waits on this event until the dialog closes. The dialog is built
            // and shown through the UI thread service, released after ShowAsync returns, and only
            // then is the event set. Because of that order, result is final when it is returned.
            AutoResetEvent popupWaitEvent = new(false);
            try
            {
                _ = _uiThreadService.UpdateUIThreadAsync(async () =>
                {
                    CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                    _dialog.Title = Title;
                    _dialog.Content = noticeText;
                    _dialog.Action1ButtonText = primaryButtonText;

                    OneUIContentDialogResult contentDialogResult = await _dialog.ShowAsync();
                    ReleaseDialog();
                    if (contentDialogResult == OneUIContentDialogResult.Action1)
                    {
                        result = ContentDialogResult.Primary;
                    }

                    popupWaitEvent.Set();
                });
                popupWaitEvent.WaitOne();
            }
            finally
            {
                popupWaitEvent?.Dispose();
            }
                return result;
        }
        
        /// <summary>
        /// Types other than this page's own return false. Without a XAML root no dialog can be
        /// shown, so it also returns false. With nothing checked it shows the alert and returns
        /// true; otherwise it writes the selection back and returns false.
        /// </summary>
        public bool ShowNoUISelectedTargetFolder(SyncItemType type)
        {
            if (type == _syncItemType)
            {
                if (_xamlRoot == null)
                {
                    return false;
                }
                if (IsSelectAll == false && SelectCount == 0)
                {
                    ShowAlertNoticePopup("MSG_CanSyncSelectAtLeastOneFolder".GetLocalized());
                    return true;
                }
                else
                {
                    UpdateSelectedFolderNTargetFolder();
                }
            }
            return false;
        }

        private void UpdateSelectedFolderNTargetFolder()
        {
            UpdateSelectedItemToCurrentUIStatus();
            SetCurrentSyncUIStatusToSyncPrefShell();
        }
        /// <summary>
        /// First checked folder in list order. Example: 3 checked with Inbox first gives the
        /// message formatted with Inbox and 2; a single checked folder gives just its name.
        /// </summary>
        public string SelectFolderText
        {
            get
            {
                if (SelectCount > 0)
                {
                    SyncFolderItem folderItem = FolderItems.FirstOrDefault(x => x.Selected);
                    if (folderItem != null)
                    {
                        string FolderName = folderItem.Folder.strFolderName;
                        if (SelectCount == 1)
                        {
                            return FolderName;
                        }
                        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "MSG_UserSelectFolder".GetLocalized(), FolderName, SelectCount - 1);
                    }
                    return "";
                }
                return "";
            }
        }
        
        public int SelectCount
        {
            get => _selectCount;
            set
            {
                // SelectFolderText is computed, so its change is raised here, and only when the
                // count actually changes.
                if (SetProperty(ref _selectCount, value))
                {
                    OnPropertyChanged("SelectFolderText");
                }
            }
        }
        public SyncItemUIInfo Status { get => _status; set => SetProperty(ref _status, value); }
        public string SyncPreferencesSelectFolderTitle { get => _syncPreferencesSelectFolderTitle; set => SetProperty(ref _syncPreferencesSelectFolderTitle, value); }
        public string SyncPreferencesSelectFolderDescription { get => _syncPreferencesSelectFolderDescription; set => SetProperty(ref _syncPreferencesSelectFolderDescription, value); }
        public ObservableCollection<SyncFolderItem> FolderItems { get => _folderItems; set => SetProperty(ref _folderItems, value); }
        public bool IsSelectAll { get => _isSelectAll; set => SetProperty(ref _isSelectAll, value); }

        public Visibility IsShowLoading
        {
            get => _isShowLoading;
            set => SetProperty(ref _isShowLoading, value);
        }
    }
}
