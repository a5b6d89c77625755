/*
 * Drives the restore-in-progress screen. StartRestore fills in the first texts and starts the
 * restore on a worker thread. Callbacks from the BnR service then update the percentage, step text
 * and remaining time on the UI thread. Most callbacks act only while the item service reports
 * Restore as the current action. Completion, failure and cancellation each navigate to a result or
 * cancelled page. The password, low-storage, excluded-item, cancel and app-close dialogs share the
 * dialog slot and two flags that tell an awaiting dialog flow whether an event closed it instead
 * of the user.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI.Xaml.Controls;
using Newtonsoft.Json;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Views.Restore.Dialogs;
using SmartSwitchApp.Views.Restore.Progress;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;

using Windows.Foundation;

namespace SmartSwitchApp.ViewModels.Restore.Progress
{
    public class RestoreInProgressPageViewModel : ScopedViewModel
    {
        private readonly IBnRService _bnrService;
        private readonly INavigationService _navigationService;
        private readonly IDeviceManager _deviceManager;
        private readonly IUIThreadService _uiThreadService;
        private readonly IRestoreResultInformations _restoreResultInformations;
        private readonly IItemService _itemService;

        private readonly IProfileService _profileService;

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Subscription token from the event aggregator; RemoveEventHandlers disposes it to end the
        /// app-close subscription, so it must be set by AddEventHandlers first.
        /// </summary>
        private Events<AppCloseEvent> _enableAppCloseEvent;

        private string _restoreTitle;
        private string _restoreDescription;
        private string _restorePercentage;
        /// <summary>
        /// Bound text for the remaining time; StartRestore clears it to an empty string until the
        /// first remaining-time callback arrives.
        /// </summary>
        private string _restoreTimeRemainig;
        private string _restoreStep;

        /// <summary>
        /// Backs EnableCancel; it is false from StartRestore until the BnR service reports that a
        /// Restore action has started.
        /// </summary>
        private bool _isEnableCancel;
        /// <summary>
        /// Set when the phone sends a non-start password action, so the awaiting password dialog
        /// knows it was closed remotely and must not cancel the restore.
        /// </summary>
        private bool IsConfirmPassWordOnMobile { get; set; }
        /// <summary>
        /// Set when the device disconnects and reset only by StartRestore; after a dialog closes,
        /// each dialog flow checks it and skips its follow-up (cancel, continue, navigate, exit or
        /// restart).
        /// </summary>
        private bool IsPopupForceHide { get; set; }

        public RestoreInProgressPageViewModel(IBnRService bnrService, IDeviceManager deviceManager, INavigationService navigationService,
            IUIThreadService uiThreadService, IRestoreResultInformations restoreResultInformations, IItemService itemService,
            IProfileService profileService, IEventAggregator eventAggregator)
        {
            _bnrService = bnrService;
            _navigationService = navigationService;
            _uiThreadService = uiThreadService;
            _restoreResultInformations = restoreResultInformations;
            _deviceManager = deviceManager;
            _itemService = itemService;
            _profileService = profileService;
            _eventAggregator = eventAggregator;
            InitializeBase();
        }

        /// <summary>
        /// Attaches every handler that Uninitialize removes, so the two must stay in step whenever
        /// a subscription is added.
        /// </summary>
        protected override void Initialize()
        {
            AddEventHandlers();
        }

        /// <summary>
        /// Detaches the same ten BnR events and the device event, then disposes the aggregator
        /// subscription; calling it before Initialize would dispose a null token.
        /// </summary>
        protected override void Uninitialize()
        {
            RemoveEventHandlers();
        }

        public string RestoreTitle
        {
            get => _restoreTitle;
            private set => SetProperty(ref _restoreTitle, value);
        }

        public string RestoreDescription
        {
            get => _restoreDescription;
            private set => SetProperty(ref _restoreDescription, value);
        }

        public string RestorePercentage
        {
            get => _restorePercentage;
            set => SetProperty(ref _restorePercentage, value);
        }

        public string RestoreTimeRemainig
        {
            get => _restoreTimeRemainig;
            set => SetProperty(ref _restoreTimeRemainig, value);
        }


        public string RestoreStep
        {
            get => _restoreStep;
            set => SetProperty(ref _restoreStep, value);
        }

        public bool EnableCancel
        {
            get => _isEnableCancel;
            set => SetProperty(ref _isEnableCancel, value);
        }

        /// <summary>
        /// Shared navigation step used by completion, failure, cancel and the low-storage path.
        /// </summary>
        public void NavigateToPage(Type page)
        {
            _navigationService.NavigateToType(page);
        }

        private void AddEventHandlers()
        {
            _bnrService.OnBnRProgressEvent += OnDeviceSSMRestoreEvent;
            _bnrService.OnBnRFilenameChangedEvent += OnDeviceSSMRestoreFileEvent;
            _bnrService.OnBnRLoadingEvent += OnDeviceSSMRestoreLoadingEvent;
            _bnrService.OnBnRRemainingTime += OnRestoreBnRRemainingTimeEvent;
            _bnrService.OnBnRItemProgress += OnRestoreBnRItemProgressEvent;
            _bnrService.OnRestoreCompleted += OnRestoreCompleted;
            _bnrService.OnFailed += OnRestoreFailed;
            _bnrService.OnPopupEventArrived += OnRestorePasswordCheckingEvent;
            _bnrService.OnPopupFailedEvent += OnPopupRestoreFailedEvent;
            _bnrService.OnBnRStartEvent += OnBnRStartEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
            _enableAppCloseEvent = _eventAggregator.Subscribe<AppCloseEvent>(OnAppCloseEvent);

        }

        /// <summary>
        /// Mirrors AddEventHandlers one for one, so this page stops reacting to BnR callbacks once
        /// it is torn down.
        /// </summary>
        private void RemoveEventHandlers()
        {
            _bnrService.OnBnRProgressEvent -= OnDeviceSSMRestoreEvent;
            _bnrService.OnBnRFilenameChangedEvent -= OnDeviceSSMRestoreFileEvent;
            _bnrService.OnBnRLoadingEvent -= OnDeviceSSMRestoreLoadingEvent;
            _bnrService.OnBnRRemainingTime -= OnRestoreBnRRemainingTimeEvent;
            _bnrService.OnBnRItemProgress -= OnRestoreBnRItemProgressEvent;
            _bnrService.OnRestoreCompleted -= OnRestoreCompleted;
            _bnrService.OnFailed -= OnRestoreFailed;
            _bnrService.OnPopupEventArrived -= OnRestorePasswordCheckingEvent;
            _bnrService.OnPopupFailedEvent -= OnPopupRestoreFailedEvent;
            _bnrService.OnBnRStartEvent -= OnBnRStartEvent;
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
            _enableAppCloseEvent.Dispose();
        }

        /// <summary>
        /// Reacts to an app-close request only while a restore is running and no other dialog is
        /// open, so the close prompt never replaces an open dialog.
        /// </summary>
        public void OnAppCloseEvent(AppCloseEvent eventArg)
        {
            if (eventArg.IsRestoring == false)
            {
                return;
            }

            if (_dialog != null)
            {
                return;
            }

            // The BnR service is held while the prompt is shown, so the restore pauses until the
            // user decides.
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                HoldBnRService();
                CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                _dialog.Title = "MNU_Notify".GetLocalized();
                _dialog.Content = string.Format("MSG_WarnCloseWhileWorking".GetLocalized(), Array.Empty<object>());
                _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

                var result = await _dialog.ShowAsync();

                ReleaseDialog();
                // A disconnect hid the prompt, so neither exit nor restart runs; the restore is
                // left in its held state.
                if (IsPopupForceHide == true)
                {
                    return;
                }

                // Primary is the Confirm button (Action1) and exits the app; Cancel or any other
                // close resumes the service.
                if (result == OneUIContentDialogResult.Primary)
                {
                    // The current action is cleared before exiting, so BnR callbacks still
                    // arriving are ignored by the checks against (int)BnRActionType.Restore.
                    _itemService.SetCurrentBnRAction(-1);

                    App.Current.Exit();
                }
                else
                {
                    RestartBnRService();
                }
            });
        }

        /// <summary>
        /// Fills in the first texts on the calling thread, then calls the service's StartRestore on
        /// a worker thread, and prevents sleep mode only after that call returns.
        /// </summary>
        public async void StartRestore()
        {
            var data = _itemService.GetSelectionData4Restore();
            // A ONE_FILE selection uses a title that includes the backup name; every other action
            // type uses a generic restore title.
            var isCsv = data.ActionType == RestoreActionType.ONE_FILE;
            RestoreTitle = isCsv ? string.Format("MSG_RestoreItem".GetLocalized(), data.BackupName) : "MSG_DataRestore3".GetLocalized();

            RestoreDescription = string.Format("{0} {1} {2}", "MSG_SSMBackingUpNotify1".GetLocalized(), "MSG_SSMBackingUpNotify2".GetLocalized(), "MSG_DontCloseSSMDuringRestoring".GetLocalized());
            RestoreStep = "MSG_RestoringReady".GetLocalized();
            // This goes through the percent handler, so 0% appears only when the current action is
            // already (int)BnRActionType.Restore. Line 207 sets 0% directly in every case.
            OnDeviceSSMRestoreEvent(0);
            RestoreTimeRemainig = "";
            RestorePercentage = string.Format("{0}", 0.ToString("P0", CultureInfo.CurrentCulture));
            // Both flags are reset here, so a disconnect or phone confirmation from an earlier run
            // does not suppress this run's dialog results.
            IsPopupForceHide = false;
            IsConfirmPassWordOnMobile = false;
            EnableCancel = false;
            await Task.Run(() =>
            {
                // The selection is read again inside the worker rather than reusing data from
                // above.
                var selectionData = _itemService.GetSelectionData4Restore();

                if (selectionData.ActionType == RestoreActionType.ONE_FILE)
                {
                    // The header map is built only for a ONE_FILE restore with at least one CSV
                    // map setting; otherwise the service is started without a new map.
                    if (selectionData.CSVMapSettings.Count > 0)
                    {
                        var mapResourcesTemp = new System.Collections.Generic.List<StringStringKey>();

                        // Each entry pairs a CSV header with the localized text found under the
                        // same key, and the array is passed together with its length.
                        foreach (var csvHeader in ConstValues.CSVHeadersList)
                        {
                            mapResourcesTemp.Add(new StringStringKey { Key = csvHeader, Value = $"{csvHeader}".GetLocalized() });
                        }

                        _bnrService.SetMapResourceTemp(mapResourcesTemp.ToArray(), mapResourcesTemp.Count);
                    }
                }

                _bnrService.StartRestore();
            });

            OSEnvironmentUtil.PreventSleepMode();
        }


        /// <summary>
        /// Converts a 0–100 value to a fraction for the "P0" format, for example 57.4 becomes 0.574
        /// and shows as a rounded 57 percent in the current culture's style.
        /// </summary>
        private void OnDeviceSSMRestoreEvent(double percentage)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                RestorePercentage = string.Format("{0}", (percentage / 100).ToString("P0", CultureInfo.CurrentCulture));
            });
        }

        private void OnDeviceSSMRestoreFileEvent(FileNameJobChangedInfo fileInfo)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            var items = fileInfo.StrFileName.Split("\\");

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
            });
        }

        /// <summary>
        /// While loading is in progress, the step shows the localized display text, the file name
        /// and the percent; otherwise it shows the raw file name after the loading text.
        /// </summary>
        private void OnDeviceSSMRestoreLoadingEvent(FileNameListingChangedInfo fileInfo)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (fileInfo.bLoadingProgress)
                {
                    var strRestoreStep = "";

                    // With a DisplayText of "X", a FileName of "f" and a Percent of 40, the step
                    // reads as the loading text followed by "(X (f) : 40%)".
                    if (fileInfo.FileName.Length > 0)
                    {
                        var szResourceID = fileInfo.DisplayText.GetLocalized();

                        var szFileName = fileInfo.FileName.GetLocalized();
                        // When localizing the file name gives an empty string, the raw file name
                        // is shown instead.
                        szFileName = szFileName.Length <= 0 ? fileInfo.FileName : szFileName;

                        strRestoreStep = $"{szResourceID} ({szFileName})";
                    }
                    else
                    {
                        strRestoreStep = fileInfo.DisplayText.GetLocalized();
                    }

                    RestoreStep = $"{"MSG_LoadingMessage".GetLocalized()} ({strRestoreStep} : {fileInfo.Percent}%)";
                }
                else
                {
                    RestoreStep = $"{"MSG_LoadingMessage".GetLocalized()} {fileInfo.FileName}";
                }
            });
        }

        /// <summary>
        /// Splits the seconds into whole hours and leftover minutes and drops any remaining
        /// seconds, for example 3725 gives 1 hour and 2 minutes.
        /// </summary>
        private void OnRestoreBnRRemainingTimeEvent(ulong seconds)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            var hours = seconds / 3600;
            var minutes = (seconds % 3600) / 60;

            // Anything under a minute, including zero, is shown as 1 minute, so the display never
            // reads zero while the restore runs.
            if (hours == 0 && minutes == 0)
            {
                minutes = 1;
            }

            string strHours = "";
            string strMinutes = "";
            string strTimeLeft = "";

            // The hours part is left empty when hours is 0, so only minutes go into the
            // remaining-time template.
            if (hours > 0)
            {
                strHours = string.Format(CultureInfo.CurrentCulture, $"{hours}{"MNU_Hour".GetLocalized()}");
            }

            strMinutes = string.Format(CultureInfo.CurrentCulture, $"{minutes}{"MNU_DetailWindowMinute".GetLocalized()}");

            strTimeLeft = string.Format(CultureInfo.CurrentCulture, "MNU_RemainTime".GetLocalized(), strHours, strMinutes);

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Trimming and collapsing double spaces tidies the gap an empty hours part can
                // leave in the template.
                RestoreTimeRemainig = strTimeLeft.Trim().Replace("  ", " ");
            });
        }

        /// <summary>
        /// Filters on the action type carried in the payload, not on the item service's current
        /// action as the other progress handlers do.
        /// </summary>
        private void OnRestoreBnRItemProgressEvent(BnRItemStatusInfo info)
        {
            if (info.bnrActionType != (int)BnRActionType.Restore)
            {
                return;
            }

            string strItemStatus = string.Format("MSG_RestoringContent".GetLocalized(), info.strResID.GetLocalized());

            // Counts are shown only for multimedia or application items that have a positive
            // display total; other items keep the plain restoring-content text.
            if (info.nTotalItemCountDisplay > 0 && (info.isMultimediaType || info.itemType == (int)BnRTypes.ItemType.Application))
            {
                if (info.isMultimediaType)
                {
                    // Photo items are labeled with the combined image/video text, for example "…
                    // 3/10" when item 3 of 10 is restoring.
                    if (info.itemType == (int)BnRTypes.ItemType.Photo)
                    {
                        string galleryItemInfo = string.Format("MNU_Image1".GetLocalized() + "/" + "MNU_Video".GetLocalized());
                        strItemStatus = string.Format("MSG_RestoringContent".GetLocalized(), galleryItemInfo);
                        strItemStatus = string.Format($"{strItemStatus} {info.nCurrentItemCountDisplay}/{info.nTotalItemCountDisplay}");
                    }
                    else
                    {
                        strItemStatus = string.Format($"{strItemStatus} {info.nCurrentItemCountDisplay}/{info.nTotalItemCountDisplay}");
                    }
                }
                else if (info.itemType == (int)BnRTypes.ItemType.Application)
                {
                    // An application with no current file name leaves the status empty, and the UI
                    // update below then keeps the previous step text.
                    strItemStatus = string.Empty;

                    if (info.strCurrentFileNameTransfer != "")
                    {
                        string appInfo = string.Format("MNU_Application".GetLocalized() + $" ({info.strCurrentFileNameTransfer})");
                        strItemStatus = string.Format("MSG_RestoringContent".GetLocalized(), appInfo);
                        strItemStatus = string.Format($"{strItemStatus} {info.nCurrentItemCountDisplay}/{info.nTotalItemCountDisplay}");
                    }
                }
            }
            else
            {
                // For this item type the restoring text names the file being transferred instead
                // of the item's resource text.
                if (info.itemType == (int)BnRTypes.ItemType.QuavilorVoiceRecord)
                {
                    strItemStatus = string.Format("MSG_RestoringContent".GetLocalized(), info.strCurrentFileNameTransfer);
                }
            }

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                if (strItemStatus != string.Empty)
                {
                    RestoreStep = strItemStatus;
                }
            });
        }

        /// <summary>
        /// Runs without the current-action guard; result data is stored only when the payload is
        /// RestoreResultData, but the page always moves to the result page and then clears the
        /// current action.
        /// </summary>
        private void OnRestoreCompleted(object restoreItemResults)
        {
            if (restoreItemResults is RestoreResultData resultData)
            {
                // The action type is stored with the results so the result page knows which kind
                // of selection was restored.
                _restoreResultInformations.SetBackupDataType(_itemService.GetSelectionData4Restore().ActionType);
                _restoreResultInformations.UpdateRestoreResultData(resultData);
            }

            NavigateToPage(typeof(RestoreResultShellPage));
            _itemService.SetCurrentBnRAction(-1);
        }

        /// <summary>
        /// Moves to the cancelled page only while Restore is the current action, so a failure
        /// reported for another action is ignored.
        /// </summary>
        private void OnRestoreFailed()
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            NavigateToPage(typeof(RestoreProgressCancelledPage));
        }

        private void OnRestorePasswordCheckingEvent(BnRPopupInfo info)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            // The StartAction branch awaits the dialog on the UI thread; later popup events for
            // the same password close it through _dialog and the flags.
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                if (info.type == BnRPopupInfo.PopupType.PasswordType)
                {
                    if (info.action == BnRPopupInfo.PopupAction.StartAction)
                    {
                        CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                        _dialog.Title = "MSG_EnterPassword2".GetLocalized();
                        _dialog.Content = new RestoreAlertPasswordChecking();
                        // Only one button is offered, so a dialog closed by the user always means
                        // cancel, unless the phone or a disconnect closed it.
                        _dialog.Action1ButtonText = "MNU_Cancel".GetLocalized();

                        // Cleared before showing, so a leftover true from an earlier prompt cannot
                        // stop this prompt from cancelling.
                        IsConfirmPassWordOnMobile = false;
                        await _dialog.ShowAsync();
                        ReleaseDialog();

                        if (IsConfirmPassWordOnMobile == true || IsPopupForceHide == true)
                        {
                            return;
                        }

                        CancelRestore();
                    }
                    else
                    {
                        // This must be set before _dialog is hidden, because the awaiting
                        // StartAction branch checks it right after ShowAsync returns.
                        IsConfirmPassWordOnMobile = true;
                        _dialog?.Hide();

                        // Only a cancel on the phone leaves this page. Any other non-StartAction
                        // action just closes the prompt and lets the restore go on.
                        if (info.action == BnRPopupInfo.PopupAction.FailAction)
                        {
                            if (!IsPopupForceHide)
                            {
                                NavigateToPage(typeof(RestoreProgressCancelledPage));
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Handles failure popups; payloads that are not BnRPopupFailInfo, and fail types with no
        /// case below, are ignored.
        /// </summary>
        private void OnPopupRestoreFailedEvent(object data)
        {
            if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Restore)
            {
                return;
            }

            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                if (data is BnRPopupFailInfo failInfo)
                {
                    switch (failInfo.type)
                    {
                        case BnRPopupFailInfo.PopupFailType.FailedByFullMemory:
                            // The message joins two localized parts, and the missing size is shown
                            // in a human-readable unit.
                            string message = "MSG_BackupInsufficient2".GetLocalized() + " ";
                            message += string.Format("MSG_RestoreInsufficient3".GetLocalized(),
                                SizeInBytesToHumanReadableConverter.Convert(failInfo.lackSize));

                            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                            _dialog.Title = "MNU_RestoreInsufficient".GetLocalized();
                            _dialog.Content = message;
                            _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                            await _dialog.ShowAsync();
                            ReleaseDialog();
                            // Unless a disconnect hid the dialog, the current action is cleared
                            // and the page returns to the backup and restore page, not the
                            // cancelled page.
                            if (IsPopupForceHide == false)
                            {
                                _itemService.SetCurrentBnRAction(-1);
                                NavigateToPage(typeof(BackupAndRestorePage));
                            }
                            break;
                        case BnRPopupFailInfo.PopupFailType.FailedExcludeItem:
                            // Resource IDs are separated by semicolons and empty entries are
                            // skipped, for example "A;B;" becomes the two localized items for A
                            // and B.
                            var requirementItems = failInfo.strMessage.Split(";");
                            ObservableCollection<string> excludedItems = new ObservableCollection<string>();

                            foreach (var requirementItemResId in requirementItems)
                            {
                                if (requirementItemResId != "")
                                {
                                    excludedItems.Add(requirementItemResId.GetLocalized());
                                }
                            }

                            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                            _dialog.Title = "MNU_Notify".GetLocalized();
                            _dialog.Content = new RestoreExcludedItemAlert(excludedItems);
                            _dialog.Action1ButtonText = "MNU_Continue".GetLocalized();
                            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

                            var result = await _dialog.ShowAsync();
                            ReleaseDialog();

                            if (IsPopupForceHide == false)
                            {
                                // Secondary is the Cancel button (Action2); any other result,
                                // including Continue, lets the service go on past the excluded
                                // items.
                                if (result == OneUIContentDialogResult.Secondary)
                                {
                                    CancelRestore();
                                }
                                else
                                {
                                    RestoreContinue();
                                }
                            }
                            break;
                        case BnRPopupFailInfo.PopupFailType.FailedByCancelRestore:
                            NavigateToPage(typeof(RestoreProgressCancelledPage));
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Cancel becomes possible only after the service reports that a Restore action has
        /// started.
        /// </summary>
        private void OnBnRStartEvent(int nBnRActionType)
        {
            if (nBnRActionType != (int)BnRActionType.Restore)
            {
                return;
            }

            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                EnableCancel = true;
            });
        }

        /// <summary>
        /// Runs without the current-action guard; it sets the force-hide flag before hiding, so the
        /// flow awaiting that dialog sees the flag when ShowAsync returns.
        /// </summary>
        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IsPopupForceHide = true;
                _dialog?.Hide();
            });
        }

        /// <summary>
        /// The service cancel runs on a worker thread and is not awaited, so navigation to the
        /// cancelled page happens right away.
        /// </summary>
        public void CancelRestore()
        {
            Task.Run(() =>
            {
                _bnrService.BnRCancel();
            });

            NavigateToPage(typeof(RestoreProgressCancelledPage));
        }

        /// <summary>
        /// Called when the user chooses to continue past excluded items; the service call runs on a
        /// worker thread and is not awaited.
        /// </summary>
        private void RestoreContinue()
        {
            Task.Run(() =>
            {
                _bnrService.ResetEventAndContinue();
            });
        }

        public void HoldBnRService()
        {
            _bnrService.HoldBnRService();
        }

        public void RestartBnRService()
        {
            _bnrService.RestartBnRService();
        }

        /// <summary>
        /// Holds the service while asking for confirmation. Yes cancels the restore and any other
        /// result resumes it, but a disconnect during the prompt skips both.
        /// </summary>
        public async Task RestoreCancelConfirmPopup()
        {
            HoldBnRService();
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
            _dialog.Title = "MNU_CancelRestore".GetLocalized();
            _dialog.Content = "MSG_PopupRestoreCancel".GetLocalized() + "\n" + "MSG_RestoreCancelNotice".GetLocalized();
            _dialog.Action1ButtonText = "MNU_Yes".GetLocalized();
            _dialog.Action2ButtonText = "FUS_MNU_No".GetLocalized();

            var result = await _dialog.ShowAsync();
            ReleaseDialog();

            if (IsPopupForceHide == false)
            {
                if (result == OneUIContentDialogResult.Primary)
                {
                    CancelRestore();
                }
                else
                {
                    RestartBnRService();
                }
            }
        }
    }
}
