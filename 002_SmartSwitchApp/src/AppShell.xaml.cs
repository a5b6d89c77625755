/*
 * Serves as the main window: it resolves its services from the app's service provider, points
 * navigation at its FrameHost, and turns device-manager events into page changes and service
 * calls. Event aggregator messages switch the navigation frame or the grid's background style, and
 * an event from the FUS service shows or hides a dimming overlay through the UI thread service.
 * Most device handlers skip navigation while the navigation service's BlockNavigation flag is set,
 * but the manual download, manual update and connection-exception handlers navigate regardless.
 * Closing is refused while a backup, restore or Outlook sync is running; otherwise the scope is
 * disposed and the services are stopped.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Events;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.DataTypes.Enums;
using System;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Core.Utils;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;

namespace SmartSwitchApp
{
    public sealed partial class AppShell : Window
    {
        /// <summary>
        /// Each service is fetched with GetService, which yields null for an unregistered type;
        /// only the close and disconnect paths guard against that with null-conditional calls.
        /// </summary>
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IBnRService _bnRService;
        private readonly IFUSService _fusService;
        private readonly IProfileService _profileService;
        private readonly IEtcService _etcService;
        private readonly IUIThreadService _uiThreadService;
        private readonly IOutlookSyncService _outlookSyncService;
        private readonly IItemService _itemService;

        private readonly IEventAggregator _eventAggregator;

        public AppShell()
        {
            this.InitializeComponent();

            _deviceManager = App.Current.Services.GetService<IDeviceManager>();
            _navigationService = App.Current.Services.GetService<INavigationService>();
            _bnRService = App.Current.Services.GetService<IBnRService>();
            _fusService = App.Current.Services.GetService<IFUSService>();
            _profileService = App.Current.Services.GetService<IProfileService>();
            _etcService = App.Current.Services.GetService<IEtcService>();
            _uiThreadService = App.Current.Services.GetService<IUIThreadService>();
            _outlookSyncService = App.Current.Services.GetService<IOutlookSyncService>();
            _itemService = App.Current.Services.GetService<IItemService>();

            // The window title is the localized app name with " PC" appended.
            this.Title = ResourceExtensions.GetLocalized("MNU_SmartSwitch") + " PC";

            _eventAggregator = App.Current.Services.GetService<IEventAggregator>();
            _eventAggregator.Subscribe<ChangeFrameAndPageEvent>(ChangeFrameAndPageEvent);
            _eventAggregator.Subscribe<ChangePageBackgroundEvent>(ChangePageBackgroundEvent);

            _fusService.OnFUSRequestMainDimmedEvent += OnFUSRequestMainDimmedEvent;

            // This runs last because Initialize needs the navigation service and device manager
            // already resolved.
            Initialize();
        }

        private void ChangePageBackgroundEvent(ChangePageBackgroundEvent changePageBackgroundEvent)
        {
            // The event's style name is used as a key into the application resources, and the
            // result is cast to Style for the shell grid.
            AppShellGrid.Style = (Style)App.Current.Resources[changePageBackgroundEvent.PageBackgroundStyleName];
        }

        private void ChangeFrameAndPageEvent(ChangeFrameAndPageEvent changeFrameAndPageEvent)
        {
            // The frame is rebound to FrameHost first, so an event without TypeOfShellPage only
            // resets the frame and does not navigate.
            _navigationService.ChangeFrame(FrameHost);

            if (changeFrameAndPageEvent.TypeOfShellPage != null)
            {
                _navigationService.NavigateToType(changeFrameAndPageEvent.TypeOfShellPage, changeFrameAndPageEvent.TypeOfPage, changeFrameAndPageEvent.InfoOverride);
            }
        }

        private void AppShell_Closed(object sender, WindowEventArgs args)
        {
            // The window stays open if an Outlook sync is running or the current BnR action is
            // anything other than None.
            if (_outlookSyncService.IsSyncing() || _itemService.GetCurrentBnRAction() != (int)BnRActionType.None)
            {
                // The published flags record which work is running, e.g. during a backup with no
                // sync, IsBackuping is true while IsRestoring and IsSyncing are false.
                _eventAggregator.Publish(new AppCloseEvent
                {
                    IsBackuping = (_itemService.GetCurrentBnRAction() == (int)BnRActionType.Backup),
                    IsRestoring = (_itemService.GetCurrentBnRAction() == (int)BnRActionType.Restore),
                    IsSyncing = _outlookSyncService.IsSyncing(),
                });
                // Marking the close as handled keeps the window open, and the return skips all
                // shutdown steps below.
                args.Handled = true;
                return;
            }

            App.Current.Scope.Dispose();

            _deviceManager?.StopDeviceManager();
            _etcService?.StopEtcService();
            // Passing true here differs from the disconnect handler, which stops the BnR service
            // with false.
            _bnRService?.StopBnRService(true);
            _fusService?.StopFUSService();
            OSEnvironmentUtil.AllowSleepMode();

            // The primary language override is cleared on exit.
            Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride = string.Empty;
        }

        private void Initialize()
        {
            // Navigation must target this window's FrameHost before any device event can navigate.
            _navigationService.ChangeFrame(FrameHost);

            SetTitleBar(AppTitleBar);

            RegisterHandlers();
        }

        private void RegisterHandlers()
        {
            _deviceManager.OnDeviceConnectingEvent += OnDeviceConnectingEvent;
            _deviceManager.OnDeviceConnectingErrorEvent += OnDeviceConnectingErrorEvent;
            _deviceManager.OnDeviceAllReadyEvent += OnDeviceAllReadyEvent;
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
            _deviceManager.OnDeviceSSMManualDownloadEvent += OnDeviceSSMManualDownloadEvent;
            _deviceManager.OnDeviceSSMManualUpdateEvent += OnDeviceSSMManualUpdateEvent;
            _deviceManager.OnDeviceConnectionExceptionEvent += OnDeviceConnectionExcetionalEvent;
            _deviceManager.OnDeviceJobEvent += OnDeviceJobEvent;
        }

        private void OnDeviceConnectingEvent()
        {
            if (!_navigationService.BlockNavigation)
            {
                _navigationService.Navigate<ConnectingDevicePage>();
            }
        }

        private void OnDeviceConnectingErrorEvent(DeviceEvent deviceEvent)
        {
            // The error page is skipped when a USB driver still needs installing, as well as when
            // navigation is blocked.
            if (!_navigationService.BlockNavigation && !USBDriverHelper.IsNeedInstallUSBDriver())
            {
                _navigationService.Navigate<ConnectingErrorPage>(deviceEvent);
            }
        }

        private void OnDeviceAllReadyEvent()
        {
            // The profile and backup data are loaded even while navigation is blocked; only the
            // page change depends on the flag.
            _profileService.LoadProfile();
            _bnRService.InitBnRService();
            _bnRService.SetRestoreSelectionHandler();
            _bnRService.LoadBackupDataList();

             if (!_navigationService.BlockNavigation)
            {

                // A ready device goes to the backup page and its software-update check starts; a
                // device that is not ready lands on the welcome page.
                if (_deviceManager.GetDeviceStatus() == DeviceEvent.AllReady)
                {
                    // The FUS reset runs off the UI thread after a 1000 ms wait and reads
                    // DeviceInfo only after the wait, while the page change below happens at once
                    // without waiting for it.
                    Task.Run(async () =>
                    {
                        // Necessary delay to prevent multiple FUS start.
                        await Task.Delay(1000);
                        _fusService?.ResetFUSService(_deviceManager.DeviceInfo);
                    });
                    _navigationService.Navigate<BackupAndRestorePage>();
                }
                else
                {
                    _navigationService.Navigate<WelcomePage>();
                }
            }
        }


        private void OnDeviceDisconnectedEvent()
        {
            // Services are stopped and sleep mode is allowed again on every disconnect, whether or
            // not navigation is blocked.
            _bnRService?.StopBnRService(false);
            _fusService?.FUSDeviceDisconnected();
            OSEnvironmentUtil.AllowSleepMode();

            if (!_navigationService.BlockNavigation)
            {
                // The scope is reset only together with the return to the welcome page, so a
                // blocked navigation also keeps the current scope.
                App.Current?.ResetScope();
                _navigationService.Navigate<WelcomePage>();
            }
        }

        private void OnDeviceSSMManualDownloadEvent()
        {
            _navigationService.Navigate<ManualDownloadSmartSwitchApkPage>();
        }

        private void OnDeviceSSMManualUpdateEvent()
        {
            _navigationService.Navigate<ManualUpdateSmartSwitchApkPage>();
        }

        private void OnDeviceConnectionExcetionalEvent(DeviceEvent deviceEvent)
        {
            // The device event is boxed and passed to the failure page as its navigation argument.
            _navigationService.Navigate<ConnectionFailedPage>((object)deviceEvent);
        }

        private void OnDeviceJobEvent(DeviceJobArgs args)
        {
            // Device job progress goes only to the FUS service, and nothing happens if that
            // service is null.
            _fusService?.OnDeviceJobArgs(args);
        }

        private void OnFUSRequestMainDimmedEvent(bool bDisable)
        {
            if (_uiThreadService != null)
            {
                // The overlay change is queued through the UI thread service so the FUS event can
                // be raised from any thread; true shows the dimming border and false collapses it.
                _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
                {
                    MainDimmedBorder.Visibility = bDisable ? Visibility.Visible : Visibility.Collapsed;
                }));
            }
        }
    }
}
