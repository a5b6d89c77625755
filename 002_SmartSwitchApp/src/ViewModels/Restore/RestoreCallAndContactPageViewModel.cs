/*
 * View model for a restore page that lists the call-log and contact categories of one backup and
 * can export Samsung contacts to CSV. FillContent chooses a branch by backup origin: Apple items
 * are split into blocked-list and device lists whose selections ItemChanged totals into a
 * RestoreItemSelectionEvent, while Samsung accounts are matched against the profile's device
 * accounts and may enable a CSV button. SaveToCSVFile runs a save picker off the UI thread, raises
 * IsSavingCSV and hands the work to the BnR service. The service's completion event then clears
 * the flag and either opens the target folder or shows a notice. Initialize and Uninitialize add
 * and remove the two event subscriptions as a pair.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using Newtonsoft.Json.Linq;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreCallAndContactPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IEventAggregator _eventAggregator; 
        private readonly IBnRService _bnrService;
        private readonly IProfileService _profileService;
        private readonly IUIThreadService _uiThreadService;
        private readonly IDeviceManager _deviceManager;

        private bool _bAppleData;
        private ObservableCollection<ContactAccount> _contactAccounts;
        private ObservableCollection<ContactAccount> _appleCalllogs;
        private ObservableCollection<ContactAccount> _appleContacts;
        private string _folderPath;
        private string _strNoAccountNotice;
        private string _saveCSVNotice;
        private string _blocklistHeader;
        /// <summary>
        /// Destination chosen in the save picker; the completion handler reads it to open the
        /// containing folder, and Initialize clears it.
        /// </summary>
        private string FileCSVPath = string.Empty;
        /// <summary>
        /// Gate so that only a save started from this page reacts to the service's completion
        /// event.
        /// </summary>
        private bool _isSavingCSV;
        private bool _showSaveCSVButton;

        public RestoreCallAndContactPageViewModel(IBnRService bnrService, INavigationService navigationService, IEventAggregator eventAggregator, IProfileService profileService, IUIThreadService uiThreadService, IDeviceManager deviceManager)
        {
            _navigationService = navigationService;
            _eventAggregator = eventAggregator;
            _bnrService = bnrService;
            _profileService = profileService;
            _uiThreadService = uiThreadService;
            _deviceManager = deviceManager;

            InitializeBase();
        }

        protected override void Initialize()
        {
            ContactAccounts = new ObservableCollection<ContactAccount>();
            AppleCalllogs = new ObservableCollection<ContactAccount>();
            AppleContacts = new ObservableCollection<ContactAccount>();
            // Each notice joins two localized strings with a single space.
            NoAccountNotice = ResourceExtensions.GetLocalized("MSG_AccountContacts_Noti4") + " " + ResourceExtensions.GetLocalized("MSG_AccountContacts_Noti5");
            SaveCSVNotice = ResourceExtensions.GetLocalized("MSG_BackupComplete_EditContact2") + " " + ResourceExtensions.GetLocalized("MSG_BackupComplete_EditContact3");
            BlocklistHeader = ResourceExtensions.GetLocalized("MNU_Blockedlist");
            IsSavingCSV = false;
            FileCSVPath = string.Empty;
            // These subscriptions are removed in Uninitialize, so the service and device manager
            // stop calling back into a page that has been torn down.
            _bnrService.OnSaveCSVFileEvent += OnSaveCSVFileEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
        }

        protected override void Uninitialize()
        {
            if (_dialog != null)
            {
                // Hiding the open dialog is sent through the UI thread service.
                _uiThreadService.UpdateUIThread(() =>
                {
                    _dialog.Hide();
                });
            }
            _bnrService.OnSaveCSVFileEvent -= OnSaveCSVFileEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;

            base.Uninitialize();
        }

        /// <summary>
        /// Raised by the BnR service when SaveCSVFile finishes; the whole reaction is marshalled
        /// onto the UI thread.
        /// </summary>
        private void OnSaveCSVFileEvent(bool result)
        {
            _uiThreadService?.UpdateUIThreadAsync(async () =>
            {
                // A completion that arrives while no save is pending from this page is ignored.
                if (!IsSavingCSV)
                {
                    return;
                }
                IsSavingCSV = false;
                if (result && !string.IsNullOrEmpty(FileCSVPath))
                {
                    FolderHelper.OpenFolder(Path.GetDirectoryName(FileCSVPath));
                }
                else
                {
                    CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                    _dialog.Title = ResourceExtensions.GetLocalized("MNU_Notice");
                    _dialog.Content = ResourceExtensions.GetLocalized("MSG_InuseFile1") + "\n" + ResourceExtensions.GetLocalized("MSG_InuseFile2");
                    _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_SSPC_Close");
                    await _dialog.ShowAsync(null);
                    // The dialog is released only after ShowAsync returns, once the user has
                    // closed it.
                    ReleaseDialog();
                }
            });
        }

        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Cancelling the token ends a picker still open in SaveToCSVFile; the catch there
                // logs the forced close.
                cancellationToken?.Cancel();
            });
        }

        public void FillContent(object data)
        {
            // Any other kind of data is ignored, and the collections keep their previous contents.
            if (data is BackupDataItem backupData)
            {
                FolderPath = backupData.Path;
                IsAppleData = backupData.IsApple;
                if (IsAppleData)
                {
                    FillContentForApple(backupData);
                }
                else
                {
                    FillContentForSamsung(backupData);
                }
            }
        }

        private void FillContentForApple(BackupDataItem backupData)
        {
            // Apple items are split by their Name key: "MNU_Blockedlist" goes to call logs and
            // "MNU_Device" to contacts. Items with any other name appear in neither list. The
            // final entry of each list is flagged IsLastItem.
            AppleCalllogs = new ObservableCollection<ContactAccount>(backupData.ContactItems.Where(wh => wh.Name == "MNU_Blockedlist"));
            if (AppleCalllogs?.Count > 0)
            {
                AppleCalllogs[AppleCalllogs.Count - 1].IsLastItem = true;
            }

            AppleContacts = new ObservableCollection<ContactAccount>(backupData.ContactItems.Where(wh => wh.Name == "MNU_Device"));
            if (AppleContacts?.Count > 0)
            {
                AppleContacts[AppleContacts.Count - 1].IsLastItem = true;
            }
        }

        private void FillContentForSamsung(BackupDataItem backupData)
        {
            // The backup's own collection is used, not a copy, so the IsSupported changes below
            // apply to the BackupDataItem's objects.
            ContactAccounts = backupData.ContactItems;

            JObject devInfo = _profileService.DevInfo;
            if (devInfo != null && devInfo.ContainsKey("AccountInfos"))
            {
                string strName = string.Empty;
                // Device accounts are compared as "Name(Type)". Name "user" with Type "mail" gives
                // "user(mail)", and every contact account named exactly that is marked
                // unsupported.
                foreach (JObject varAccounts in (JArray)devInfo["AccountInfos"]["Accounts"])
                {
                    strName = string.Format("{0}({1})", varAccounts["Name"], varAccounts["Type"]);
                    foreach (ContactAccount varDevice in ContactAccounts)
                    {
                        if (strName.Equals(varDevice.Name))
                        {
                            varDevice.IsSupported = false; 
                        }
                    }
                }
            }

            // The CSV button appears only when at least one account exists and the data mode is
            // not "Encrypted".
            ShowSaveCSVButton = ContactAccounts.Count > 0 && backupData.DataMode != "Encrypted";
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }
        public void ItemChanged()
        {
            // Totals cover only the two Apple lists. Two selected items of size 100 and 50 with
            // counts 3 and 2 publish size 150, count 5 and IsSelected true. With nothing selected
            // the event carries 0, 0 and false.
            int nCount = 0;
            ulong ulSize = 0;
            bool bSelect = false;
            if (AppleCalllogs?.Count > 0)
            {
                foreach (ContactAccount varItem in AppleCalllogs)
                {
                    if (varItem.Selected)
                    {
                        bSelect = true;
                        ulSize += varItem.Size;
                        nCount += varItem.Count;
                    }
                }
            }
            if (AppleContacts?.Count > 0)
            {
                foreach (ContactAccount varItem in AppleContacts)
                {
                    if (varItem.Selected)
                    {
                        bSelect = true;
                        ulSize += varItem.Size;
                        nCount += varItem.Count;
                    }
                }
            }
            // Publishing on a thread-pool task means the caller does not wait for subscribers.
            Task.Run(() =>
            {
                return _eventAggregator.Publish(new RestoreItemSelectionEvent() { Category = 1, IsSelected = bSelect, SizeOfCategory = ulSize, CountOfCategory = nCount });
            });
        }
        public void SaveToCSVFile()
        {
            // The export runs on the thread pool, and the picker receives the token so that a
            // device disconnect can close it.
            Task.Run(async () =>
            {
                try
                {
                    var filePicker = await CommonLogicsUtil.OpenCSVFileSavePicker(cancellationToken);
                    // A null picker result ends the export before any flag is set.
                    if (filePicker == null)
                    {
                        return;
                    }
                    // The source is CONTACT\Contact.spbm under the backup folder. If it is
                    // missing, this is only logged: no flag is set and no dialog appears.
                    string sBackupFileName = Path.Combine(FolderPath, "CONTACT\\Contact.spbm");
                    if (File.Exists(sBackupFileName))
                    {
                        // Setting the flag and path is dispatched without awaiting, and
                        // SaveCSVFile is called right after.
                        _uiThreadService.UpdateUIThreadAsync(() =>
                        {
                            IsSavingCSV = true;
                            FileCSVPath = filePicker.Path;
                        });
                        // The localized resource items are passed as an array together with their
                        // count.
                        List<StrResItem> pathList = CommonLogicsUtil.GetCallNContactsStrResItemList();
                        _bnrService.SaveCSVFile(sBackupFileName, filePicker.Path, pathList.ToArray(), pathList.Count);
                    }
                    else
                    {
                        Logger.Instance.LogMessage("File backup is not exist: " + sBackupFileName);
                    }
                } catch (Exception) 
                {
                    // Exceptions are swallowed, and a message is logged only when cancellation had
                    // been requested.
                    if (cancellationToken?.IsCancellationRequested ?? false)
                    {
                        Logger.Instance.LogMessage("Folder Picker force close");
                    }
                }
                finally
                {
                    // The token source is disposed after every attempt, whether it succeeded,
                    // returned early or threw.
                    cancellationToken?.Dispose();
                }
            });
        }
        public bool IsAppleData
        {
            get => _bAppleData;
            set => SetProperty(ref _bAppleData, value);
        }

        public ObservableCollection<ContactAccount> ContactAccounts
        {
            get => _contactAccounts;
            set => SetProperty(ref _contactAccounts, value);
        }
        public ObservableCollection<ContactAccount> AppleCalllogs
        {
            get => _appleCalllogs;
            set => SetProperty(ref _appleCalllogs, value);
        }
        public ObservableCollection<ContactAccount> AppleContacts
        {
            get => _appleContacts;
            set => SetProperty(ref _appleContacts, value);
        }

        public string FolderPath
        {
            get => _folderPath;
            set => SetProperty(ref _folderPath, value);
        }
        public string NoAccountNotice
        {
            get => _strNoAccountNotice;
            set => SetProperty(ref _strNoAccountNotice, value);
        }
        public string SaveCSVNotice
        {
            get => _saveCSVNotice;
            set => SetProperty(ref _saveCSVNotice, value);
        }
        public string BlocklistHeader 
        {
            get => _blocklistHeader; 
            set => SetProperty(ref _blocklistHeader, value);
        }
        /// <summary>
        /// This private flag raises no property-change notification. Its setter publishes a
        /// SavingCSVFileEvent on every assignment, even when the value does not change.
        /// </summary>
        private bool IsSavingCSV
        {
            get => _isSavingCSV;
            set
            {
                _isSavingCSV = value;
                _eventAggregator.Publish(new SavingCSVFileEvent() {  IsSaving = _isSavingCSV });
            }
        }
        /// <summary>
        /// Cancelled on device disconnect, passed to the picker and disposed after each save. All
        /// uses are null-conditional, so an unset value is tolerated.
        /// </summary>
        private CancellationTokenSource cancellationToken { get; set; }
        /// <summary>
        /// Set by FillContentForSamsung and left unchanged on the Apple path.
        /// </summary>
        public bool ShowSaveCSVButton 
        { 
            get => _showSaveCSVButton;
            set => SetProperty(ref _showSaveCSVButton, value);
        }
    }
}
