/*
 * Presents the outcome of a restore on a result page. GetRestoreResult asks the backup-and-restore
 * service for app-item and locked-item results. The handler registered on the service's
 * result-info event copies each list into the shared IRestoreResultInformations. UpdateResultInfo
 * then reads that shared object to set the title, description and counts. A separate aggregator
 * event toggles IsSavingCSVFile on the UI thread. SendBnRDone tells the service the run is
 * finished without blocking the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels
{
    public class RestoreResultShellPageViewModel : ScopedViewModel
    {
        private readonly IBnRService _bnrService;
        private readonly INavigationService _navigationService;
        private readonly IRestoreResultInformations _restoreResultInformations;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUIThreadService _uiThreadService;
        /// <summary>
        /// Subscription token from the event aggregator, kept so UnregisterHandlers can dispose it
        /// and stop CSV-saving notifications.
        /// </summary>
        private Events<SavingCSVFileEvent> _subcribleOfSavingCSVFile;
        private string _title;
        private string _description;
        private string _succeededCount;
        private string _failedCount;
        private bool _isSavingCSVFile;

        public RestoreResultShellPageViewModel(IBnRService bnrService, INavigationService navigationService, IRestoreResultInformations restoreResultInformations, IEventAggregator eventAggregator, IUIThreadService uiThreadService)
        {
            _bnrService = bnrService;
            _navigationService = navigationService;
            _restoreResultInformations = restoreResultInformations;
            _eventAggregator = eventAggregator;
            _uiThreadService = uiThreadService;
            IsSavingCSVFile = false;
            InitializeBase();
        }

        protected override void RegisterHandlers()
        {
            // The same method must be detached in UnregisterHandlers, or the service keeps calling
            // into this view model after it is torn down.
            _bnrService.OnBnRBackupResultInfoEvent += OnBnRRestoreResultInfoEvent;
            _subcribleOfSavingCSVFile = _eventAggregator.Subscribe<SavingCSVFileEvent>(OnSavingCSVFileEvent);
        }

        protected override void UnregisterHandlers()
        {
            _bnrService.OnBnRBackupResultInfoEvent -= OnBnRRestoreResultInfoEvent;
            // The null check covers unregistering when the subscription was never made.
            _subcribleOfSavingCSVFile?.Dispose();
        }

        private void OnSavingCSVFileEvent(SavingCSVFileEvent e)
        {
            // The event may be raised off the UI thread, so the bound flag is set through the
            // UI-thread service; the returned task is not awaited.
            _uiThreadService.UpdateUIThreadAsync(delegate
            {
                IsSavingCSVFile = e.IsSaving;
            });
        }

        /// <summary>
        /// The payload type decides which list is stored: app items or locked items. Any other type
        /// is ignored, and ToList stores a snapshot rather than the live observable collection.
        /// </summary>
        protected virtual void OnBnRRestoreResultInfoEvent(object obj)
        {
            if (obj is ObservableCollection<CategoryApplicationItemInfo> restoreResultList)
            {
                _restoreResultInformations.UpdateRestoreResultData(restoreResultList.ToList());
            }
            else if (obj is ObservableCollection<LockedItem> lockedResultList)
            {
                _restoreResultInformations.UpdateRestoreResultData(lockedResultList.ToList());
            }
        }

        public void ChangeFrame(Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }

        public bool NavigateToPage(Type page)
        {
            // Navigates with no parameter and no transition info.
            return _navigationService.NavigateToType(page, null, null);
        }

        public void GetRestoreResult()
        {
            // App items are requested before locked items. UpdateResultInfo then reads whatever
            // the shared results object holds once both calls return.
            _bnrService.GetBackupResultInfo(BnRResultType.AppItem);
            _bnrService.GetBackupResultInfo(BnRResultType.LockedItem);
            UpdateResultInfo();
        }

        private void UpdateResultInfo()
        {
            // The status is copied to a local so that downgrading it here leaves the shared status
            // untouched.
            BackupStatusType currentBackupStatusType = _restoreResultInformations.CurrentBackupStatusType;
            // A run reported as AllGood still counts as NotAllGood when any item was locked, so the
            // user sees the partial message and the failed count.
            if (BackupStatusType.AllGood == currentBackupStatusType && _restoreResultInformations.LockedItems.Count > 0)
            {
                currentBackupStatusType = BackupStatusType.NotAllGood;
            }

            SucceededCount = _restoreResultInformations.SucceededCount;
            FailedCount = _restoreResultInformations.FailedCount;
            // A status outside these three cases leaves Title and Description at their previous
            // values but still updates both counts.
            switch (currentBackupStatusType)
            {
                case BackupStatusType.AllGood:
                    Title = ResourceExtensions.GetLocalized("MNU_RestoreStep4Title");
                    Description = ResourceExtensions.GetLocalized("MSG_RestoreCompletedAll");
                    // On full success the failed count is blanked so the view shows no failure
                    // figure; on AllBad the succeeded count is blanked instead.
                    FailedCount = string.Empty;
                    // For example, with 12 succeeded and 0 failed under AllGood, the view shows
                    // "12" and an empty failed figure.
                    break;
                case BackupStatusType.NotAllGood:
                    Title = ResourceExtensions.GetLocalized("MNU_RestoreStep4Title");
                    Description = ResourceExtensions.GetLocalized("MSG_RestoreCompleted");
                    break;
                case BackupStatusType.AllBad:
                    Title = ResourceExtensions.GetLocalized("MNU_RestoreItem");
                    Description = ResourceExtensions.GetLocalized("MSG_RestoreFailCompletedAll");
                    SucceededCount = string.Empty;
                    break;
            }

            // Sleep mode is allowed again once the result is shown, whatever the status.
            OSEnvironmentUtil.AllowSleepMode();
        }

        public void SendBnRDone()
        {
            // The call runs on the thread pool so the caller is not blocked. The task is not
            // awaited, so any exception it throws goes unobserved here.
            Task.Run(delegate
            {
                _bnrService.SendPcBnRDone();
            });
        }

        public string Title
        {
            get => _title;
            // Private setter: only UpdateResultInfo sets the text, and SetProperty raises the
            // change notification for bindings.
            private set
            {
                SetProperty(ref _title, value, "Title");
            }
        }

        public string Description
        {
            get => _description;
            private set
            {
                SetProperty(ref _description, value, "Description");
            }
        }

        public string SucceededCount
        {
            get => _succeededCount;
            private set
            {
                SetProperty(ref _succeededCount, value, "SucceededCount");
            }
        }

        public string FailedCount
        {
            get => _failedCount;
            private set
            {
                SetProperty(ref _failedCount, value, "FailedCount");
            }
        }

        public bool IsSavingCSVFile
        {
            get => _isSavingCSVFile;
            // Public setter, unlike the text properties, so the value can be set from outside as
            // well as by the CSV-saving event.
            set
            {
                SetProperty(ref _isSavingCSVFile, value, "IsSavingCSVFile");
            }
        }
    }
}
