/*
 * Shows the outcome of a finished backup and drives the step after the user confirms it.
 * GetBackupResult asks the BnR service for three kinds of leftover result data.
 * OnBnRBackupResultInfoEvent receives that data as collections, converts it to lists and stores it
 * in the shared result information object. UpdateResultInfo then reads that object to set the
 * title, description and counts. RegisterHandlers attaches the CSV-saving and result
 * subscriptions, and UnregisterHandlers removes them. ConfirmButtonClick signals completion, then
 * either returns to the backup-and-restore page or, in FUS mode, records restore settings and
 * starts device initialization.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;

namespace SmartSwitchApp.ViewModels
{
    public class BackupResultShellPageViewModel : ScopedViewModel
    {
        private readonly IBnRService _bnrService;
        private readonly INavigationService _navigationService;
        private readonly IBackupResultInformations _backupResultInformations;
        private readonly IUIThreadService _uiThreadService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProfileService _profileService;
        private readonly IFUSService _fusService;
        private readonly IItemService _itemService;

        /// <summary>
        /// EventAggregator for publish and subscribe
        /// </summary>
        private Events<SavingCSVFileEvent> _subcribleOfSavingCSVFile;

        private string _title;
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        private string _description;
        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }

        private string _succeededCount;
        public string SucceededCount
        {
            get => _succeededCount;
            private set => SetProperty(ref _succeededCount, value);
        }

        private string _failedCount;
        public string FailedCount
        {
            get => _failedCount;
            private set => SetProperty(ref _failedCount, value);
        }

        /// <summary>
        /// True only when the final status is NotAllGood and the failed count text is not "0";
        /// UpdateResultInfo recomputes it on every call.
        /// </summary>
        private bool _isDisplayCount;
        public bool IsDisplayCount
        {
            get => _isDisplayCount;
            private set => SetProperty(ref _isDisplayCount, value);
        }

        /// <summary>
        /// Driven by SavingCSVFileEvent so the view can show that the CSV file is still being
        /// written.
        /// </summary>
        private bool _isSavingCSVFile;
        public bool IsSavingCSVFile
        {
            get => _isSavingCSVFile;
            set => SetProperty(ref _isSavingCSVFile, value);
        }

        /// <summary>
        /// Chosen once in RegisterHandlers from the FUS BnR mode, matching the path
        /// ConfirmButtonClick takes.
        /// </summary>
        private string _buttonName;
        public string ButtonName
        {
            get => _buttonName;
            set => SetProperty(ref _buttonName, value);
        }

        public BackupResultShellPageViewModel(IBnRService bnrService, INavigationService navigationService,
            IBackupResultInformations backupResultInformations, IUIThreadService uiThreadService,
            IEventAggregator eventAggregator, IProfileService profileService, IFUSService fusService,
            IItemService itemService)
        {
            _bnrService = bnrService;
            _navigationService = navigationService;
            _backupResultInformations = backupResultInformations;
            _uiThreadService = uiThreadService;
            _eventAggregator = eventAggregator;
            _profileService = profileService;
            _fusService = fusService;
            _itemService = itemService;
            this.InitializeBase();
        }

        /// <summary>
        /// Resets the FUS mode flag that RegisterHandlers and ConfirmButtonClick read to pick the
        /// button label and the confirm path.
        /// </summary>
        protected override void Uninitialize()
        {
            _bnrService.SetFUSBnRMode(false);
        }

        protected override void RegisterHandlers()
        {
            // The subscription token is kept so UnregisterHandlers can dispose it. The service
            // event must also be detached there, or the service keeps a reference to this view
            // model through its handler.
            _subcribleOfSavingCSVFile = _eventAggregator.Subscribe<SavingCSVFileEvent>(OnSavingCSVFileEvent);
            _bnrService.OnBnRBackupResultInfoEvent += OnBnRBackupResultInfoEvent;

            if (_bnrService.GetFUSBnRMode())
            {
                ButtonName = "MNU_DeviceInitialization2".GetLocalized();
            }
            else
            {
                ButtonName = "MNU_Confirm".GetLocalized();
            }
        }

        protected override void UnregisterHandlers()
        {
            _bnrService.OnBnRBackupResultInfoEvent -= OnBnRBackupResultInfoEvent;
            // The null-conditional guards the case where no subscription token was stored.
            _subcribleOfSavingCSVFile?.Dispose();
        }

        /// <summary>
        /// Handler of <see cref="SavingCSVFileEvent"/> to show that the CSV file is being saved.
        /// </summary>
        private void OnSavingCSVFileEvent(SavingCSVFileEvent e)
        {
            // The change is posted through the UI thread service, not set directly, and the
            // returned task is not awaited, so this handler may return before the value changes.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IsSavingCSVFile = e.IsSaving;
            });
        }

        /// <summary>
        /// Chooses the update by the payload's runtime type. A payload matching none of the three
        /// collection types is ignored.
        /// </summary>
        protected virtual void OnBnRBackupResultInfoEvent(object obj)
        {
            if (obj is ObservableCollection<CategoryApplicationItemInfo> imList)
            {
                // IM results are stored together with the IM apps from the current backup
                // selection.
                var backupSelection = _itemService.GetSelectionData4Backup();
                _backupResultInformations.UpdateBackupResultData(imList.ToList(), backupSelection.IMApps);
            }
            else if (obj is ObservableCollection<LockedItem> lockedItems)
            {
                _backupResultInformations.UpdateBackupResultData(lockedItems.ToList());
            }
            else if (obj is Dictionary<BnRCategory, ObservableCollection<BigFolder>> bigFolders)
            {
                // Copies each category's ObservableCollection into a List under the same key. For
                // example, a payload with two categories gives a two-entry dictionary. Add cannot
                // hit a duplicate key because the source is itself a dictionary.
                Dictionary<BnRCategory, List<BigFolder>> convertItems = new Dictionary<BnRCategory, List<BigFolder>>();
                foreach (KeyValuePair<BnRCategory, ObservableCollection<BigFolder>> item in bigFolders)
                {
                    convertItems.Add(item.Key, item.Value.ToList());
                }
                _backupResultInformations.UpdateBackupResultData(convertItems);
            }
        }

        public void ChangeFrame(Microsoft.UI.Xaml.Controls.Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }

        public bool NavigateToPage(Type page)
        {
            return _navigationService.NavigateToType(page);
        }

        /// <summary>
        /// The three requests are made in this order before UpdateResultInfo reads the stored
        /// results.
        /// </summary>
        public void GetBackupResult()
        {
            _bnrService.GetBackupResultInfo(BnRResultType.AppItem);
            _bnrService.GetBackupResultInfo(BnRResultType.LockedItem);
            _bnrService.GetBackupResultInfo(BnRResultType.BigFolderInfo);
            UpdateResultInfo();
        }

        private void UpdateResultInfo()
        {
            // A status of AllGood is downgraded when any leftover list is non-empty. For example,
            // AllGood with two locked items becomes NotAllGood.
            BackupStatusType statusType = _backupResultInformations.CurrentBackupStatusType;
            if (statusType == BackupStatusType.AllGood && (_backupResultInformations.IMList.Count > 0 || _backupResultInformations.LockedItems.Count > 0 ||
                _backupResultInformations.BigFolders.Count > 0))
            {
                // it means mark IM apk, locked item, big folders be failed
                statusType = BackupStatusType.NotAllGood;
            }

            // Reset first so the counts show only in the NotAllGood case with failures.
            IsDisplayCount = false;
            SucceededCount = _backupResultInformations.SucceededCount;
            FailedCount = _backupResultInformations.FailedCount;
            Title = "MNU_BackUpCompletion".GetLocalized();
            switch (statusType)
            {
                case BackupStatusType.AllGood:
                    Description = "MSG_BackupCompletedAll".GetLocalized();
                    // A full success hides the failed count. A full failure hides the succeeded
                    // count. Any other status value leaves Description as it was.
                    FailedCount = string.Empty;
                    break;
                case BackupStatusType.NotAllGood:
                    Description = "MSG_BackupCompleted".GetLocalized();
                    // This is a text comparison. A failed count of "3" shows the counts, while "0"
                    // keeps them hidden.
                    if (FailedCount != "0")
                    {
                        IsDisplayCount = true;
                    }
                    break;
                case BackupStatusType.AllBad:
                    Description = "MSG_BackupFailCompletedAll".GetLocalized();
                    SucceededCount = string.Empty;
                    break;
            }

            // Runs for every status once the result is shown.
            OSEnvironmentUtil.AllowSleepMode();
        }

        public async Task ConfirmButtonClick()
        {
            // SendPcBnRDone runs on the thread pool and is awaited, so it finishes before any
            // navigation or initialization starts.
            await Task.Run(() =>
            {
                _bnrService.SendPcBnRDone();
            });

            if (_bnrService.GetFUSBnRMode() == false)
            {
                // The bool returned by the navigation call is ignored here.
                NavigateToPage(typeof(BackupAndRestorePage));
            }
            else
            {
                // Failures while writing the settings are only logged, and initialization still
                // starts afterwards.
                try
                {
                    // need restore on device initialization page.
                    var localSettings = ApplicationData.Current.LocalSettings;
                    // This flag and the model name are stored in local settings for the device
                    // initialization page.
                    localSettings.Values["MustRestore"] = true;
                    var device = _profileService.DevInfo;
                    // The model name is stored only when the device profile exists and has a
                    // ModelName entry.
                    if (device != null && device.ContainsKey("ModelName"))
                    {
                        localSettings.Values["FirmwareUpdateDevice"] = device["ModelName"].ToString();
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Error(e);
                }

                // Reached after the try block whether or not the settings were written.
                _fusService.StartInitialiationAfterBackup();
            }
        }
    }
}
