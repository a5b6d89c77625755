/*
 * Backs the device page that offers backup, restore and sync, and shows firmware-update prompts
 * raised by the FUS service. Initialize fills the localized texts, subscribes two FUS service
 * events and checks the profile for two-phone ownership, and Uninitialize detaches the same
 * handlers. Update-info events are posted to the dispatcher queue captured at construction and
 * turned into a status code with guide and button text. UI-request events either start a FUS-mode
 * backup or end the process. CheckFusRestore reads a one-shot local-settings flag and, unless the
 * user cancels, switches the backup service to FUS mode and opens the restore page.
 */
using Microsoft.UI.Dispatching;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.FUS;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Storage;

namespace SmartSwitchApp.ViewModels.Device
{
    public class BackupAndRestorePageViewModel : ScopedViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private readonly IBnRService _bnrService;
        private readonly INavigationService _navigationService;
        private readonly IFUSService _fusService;
        private readonly IProfileService _profileService;
        /// <summary>
        /// Captured on the thread that constructs the view model, so construction must happen on a
        /// thread that has a dispatcher queue; FUS events are posted back to it through TryEnqueue.
        /// </summary>
        private readonly DispatcherQueue _dispatcherQueue = DispatcherQueue.GetForCurrentThread();

        #region Constructor

        public BackupAndRestorePageViewModel(IDeviceManager deviceManager,
            IBnRService bnrService,
            IFUSService fusService,
            INavigationService navigationService,
            IProfileService profileService)
        {
            _deviceManager = deviceManager;
            _bnrService = bnrService;
            _navigationService = navigationService;
            _fusService = fusService;
            _profileService = profileService;

            InitializeBase();
        }

        #endregion

        #region Methods

        protected override void Initialize()
        {
            OutlookSyncText = "MSG_OutlookSynchronization".GetLocalized();
            BackupAndRestorePageTitle = String.Format(
                CultureInfo.CurrentCulture,
                "MSG_DeviceIsConnected".GetLocalized(),
                _deviceManager.GetDeviceName());

            // Initial FUS texts, with FUSStatus "0", the same code the default event branch uses
            // when no update is pending; the first update-info event replaces all three.
            FUSGuideMessageText = "Test Guide";
            FUSStatus = "0";
            FUSButtonText = "Test Button";

            // Attached for the life of this scoped instance; Uninitialize detaches them.
            if (_fusService != null)
            {
                _fusService.OnFUSDeviceUpdateInfoEvent += OnFUSDeviceUpdateInfoEvent;
                _fusService.OnFUSRequestForUIEvent += OnFUSRequestForUIEvent;
            }

            BackupButtonText = "MNU_Backup".GetLocalized();
            RestoreButtonText = "MNU_Recovery".GetLocalized();

            // Runs last, so IsTwoPhone is recomputed from the profile whenever Initialize runs.
            CheckTwoPhone();
        }

        protected override void Uninitialize()
        {
            // Same null guard as Initialize, so handlers are removed only when they could have
            // been added.
            if (_fusService != null)
            {
                _fusService.OnFUSDeviceUpdateInfoEvent -= OnFUSDeviceUpdateInfoEvent;
                _fusService.OnFUSRequestForUIEvent -= OnFUSRequestForUIEvent;
            }
            base.Uninitialize();
        }

        public void GotoBackupPage()
        {
            // Clears the FUS flag so a user-started backup is kept apart from the FUS-triggered
            // one, which sets the flag to true before opening the same page.
            _bnrService.SetFUSBnRMode(false);
            _navigationService.Navigate<BackupShellPage>();
        }

        public void GotoRestorePage()
        {
            // Leaves the FUS flag as it is; CheckFusRestore sets it to true before calling this,
            // while a plain call keeps whatever value was set last.
            _navigationService.Navigate<RestoreShellPage>();
        }

        public void GotoSyncPage()
        {
            _navigationService.Navigate<SyncShellPage>();
        }
        public void DoFUSAction()
        {
            // Does nothing when no FUS service was injected.
            _fusService?.StartFUSUpdate();
        }
        private void OnFUSDeviceUpdateInfoEvent(BOTTOM_UI_STATUS status, string text)
        {
            // The property updates are posted to the captured dispatcher queue so that bound
            // properties change on that queue's thread; status and text are read when the callback
            // runs.
            _dispatcherQueue.TryEnqueue(() =>
            {
                switch (status)
                {
                    // FUSStatus encodes the branch: "1" firmware update, "2" agent update, "3"
                    // downgrade, and "0" for anything else with both texts blanked. A non-empty
                    // text is used as a localization key and an empty one selects the default
                    // message; for example BOTTOMUI_FUSUPDATE with "" shows
                    // MSG_FWU_Info_VersionDesc4.
                    case BOTTOM_UI_STATUS.BOTTOMUI_FUSUPDATE:
                        FUSStatus = "1";
                        if (text.Length > 0)
                        {
                            FUSGuideMessageText = text.GetLocalized();
                        }
                        else
                        {
                            FUSGuideMessageText = "MSG_FWU_Info_VersionDesc4".GetLocalized();
                        }
                        FUSButtonText = "MNU_Update".GetLocalized();
                        break;

                    case BOTTOM_UI_STATUS.BOTTOMUI_FUSAGENTUPDATE:
                        FUSStatus = "2";
                        if (text.Length > 0)
                        {
                            FUSGuideMessageText = text.GetLocalized();
                        }
                        else
                        {
                            FUSGuideMessageText = "MSG_UpdateSmartSwitch1".GetLocalized();
                        }
                        // The localized button template receives the app name as its single format
                        // argument.
                        FUSButtonText = String.Format(
                            "MNU_UpdateSSMApp".GetLocalized(),
                            "Smart Switch");
                        break;

                    // The downgrade branch ignores text and always uses fixed keys.
                    case BOTTOM_UI_STATUS.BOTTOMUI_FUSDOWNGRADE:
                        FUSStatus = "3";
                        FUSGuideMessageText = "MSG_NeedDowngrade2".GetLocalized();
                        FUSButtonText = "MSG_Downgrade".GetLocalized();
                        break;

                    default:
                        FUSStatus = "0";
                        FUSGuideMessageText = "";
                        FUSButtonText = "";
                        break;
                }
            });
        }
        public void CheckTwoPhone()
        {
            // Reset first, so a profile without the marker clears a flag left over from an earlier
            // call.
            IsTwoPhone = false;

            var deviceInfoJson = _profileService.DevInfo;
            if (deviceInfoJson != null &&
                deviceInfoJson.ContainsKey("UserOwner"))
            {
                var UserOwner = deviceInfoJson["UserOwner"].ToString();
                // Exact, case-sensitive match on the value's ToString; any other value, a missing
                // key or a null DevInfo leaves the flag false.
                if (UserOwner == "TwoPhone")
                {
                    IsTwoPhone = true;
                }
            }
        }
        private void OnFUSRequestForUIEvent(FUSTypesForUI type)
        {
            // Types other than the two handled here are ignored.
            switch (type)
            {
                case FUSTypesForUI.UM_BACKUP_FOR_DEVICE_INIT:
                    // The flag is set and the backup page opened inside the queued callback, so
                    // navigation runs on the UI thread; unlike GotoBackupPage, this marks the
                    // backup as FUS-driven.
                    _dispatcherQueue.TryEnqueue(() =>
                    {
                        _bnrService.SetFUSBnRMode(true);
                        _navigationService.Navigate<BackupShellPage>();
                    });
                    break;

                case FUSTypesForUI.FUS_REQUEST_TO_CLOSE_MAINWINDOW:
                    // Terminates the current process at once, on whichever thread raised the
                    // event, without posting to the UI thread and without running Uninitialize or
                    // other shutdown code.
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        currentProcess.Kill();
                    }
                    break;
            }
        }

        public async Task CheckFusRestore()
        {
            try
            {
                ApplicationDataContainer localSettings = ApplicationData.Current.LocalSettings;
                // An absent or non-bool value leads to no prompt. A stored bool is removed before
                // the dialog opens, so the prompt is one-shot even when the flag was false or the
                // dialog later fails.
                object value = localSettings.Values["MustRestore"];
                if (value is bool)
                {
                    bool IsMustRestore = (bool)value;
                    localSettings.Values.Remove("MustRestore");
                    if (IsMustRestore)
                    {
                        // _xamlRoot, _dialog, CreateDialog and ReleaseDialog come from the base
                        // class; the null-forgiving operator relies on CreateDialog having just
                        // set _dialog.
                        CreateDialog(_xamlRoot, DialogWidthSizeEnum.Medium);
                        _dialog!.Title = "MNU_SmartSwitch".GetLocalized();
                        // The stored FirmwareUpdateDevice value is the only format argument of the
                        // first message, which is followed by a space and a second message.
                        _dialog.Content = String.Format(
                            "FUS_MSG_UpgradeComplete10".GetLocalized(),
                            localSettings.Values["FirmwareUpdateDevice"]) + " " + "FUS_MSG_UpgradeComplete11".GetLocalized();
                        _dialog.Action1ButtonText = "MNU_RestoreTitle".GetLocalized();
                        _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

                        var result = await _dialog.ShowAsync();
                        ReleaseDialog();
                        // Removed after the dialog closes, whichever button was chosen, so the
                        // device name is also used only once.
                        localSettings.Values.Remove("FirmwareUpdateDevice");
                        // Only a Secondary result aborts. Any other result turns on FUS mode and
                        // opens the restore page.
                        if (result == OneUIContentDialogResult.Secondary)
                        {
                            return;
                        }
                        _bnrService.SetFUSBnRMode(true);
                        GotoRestorePage();
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure in settings access, the dialog or navigation is logged and
                // swallowed, so awaiting this method does not throw.
                Logger.Instance.Error(ex);
            }
        }

        #endregion

        #region Properties

        private String _backupAndRestorePageTitle;
        /// <summary>
        /// Heading with the connected device's name inserted into the localized template; it is set
        /// only in Initialize.
        /// </summary>
        public String BackupAndRestorePageTitle
        {
            get => _backupAndRestorePageTitle;
            private set => SetProperty(ref _backupAndRestorePageTitle, value);
        }

        private String _outlookSyncText;
        public String OutlookSyncText
        {
            get => _outlookSyncText;
            private set => SetProperty(ref _outlookSyncText, value);
        }

        private String _fusGuideMessageText;
        public String FUSGuideMessageText
        {
            get => _fusGuideMessageText;
            private set => SetProperty(ref _fusGuideMessageText, value);
        }

        private String _fusButtonText;
        public String FUSButtonText
        {
            get => _fusButtonText;
            private set => SetProperty(ref _fusButtonText, value);
        }

        private String _fusStatus;
        /// <summary>
        /// Status code "0" to "3" written by the update-info handler; unlike the text properties
        /// above, its setter is public.
        /// </summary>
        public String FUSStatus
        {
            get => _fusStatus;
            set => SetProperty(ref _fusStatus, value);
        }

        private String _backupButtonText;
        public String BackupButtonText
        {
            get => _backupButtonText;
            set => SetProperty(ref _backupButtonText, value);
        }

        private String _restoreButtonText;
        public String RestoreButtonText
        {
            get => _restoreButtonText;
            set => SetProperty(ref _restoreButtonText, value);
        }


        private bool _isTwoPhone;
        /// <summary>
        /// True only when the profile's UserOwner value is exactly TwoPhone; CheckTwoPhone
        /// recomputes it.
        /// </summary>
        public bool IsTwoPhone
        {
            get => _isTwoPhone;
            set => SetProperty(ref _isTwoPhone, value);
        }

        #endregion
    }
}
