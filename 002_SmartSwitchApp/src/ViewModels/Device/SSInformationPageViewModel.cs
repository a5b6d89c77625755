/*
 * Backs an app information page. It builds localized brand, version and contact text when
 * initialized, and runs a software update check against the Microsoft Store. CheckSoftwareUpdate
 * first asks the etc service for network state. It then shows a checking dialog while
 * IsUpdateAvailable queries the store on a background task, and whichever finishes first decides
 * whether a result popup follows. All popups use the single inherited _dialog on _xamlRoot, so
 * each one creates, shows and releases it in turn. Uninitialize hides any dialog still open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;

using SmartSwitchApp.Services.Interfaces;

using SmartSwitchApp.Views.Device.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;

using Samsung.OneUI.WinUI.Controls;
using Windows.System;
using SmartSwitchApp.Core.IServices;
using Windows.Services.Store;
using DispatcherQueueHandler = Microsoft.UI.Dispatching.DispatcherQueueHandler;

namespace SmartSwitchApp.ViewModels.Device
{
    public class SSInformationPageViewModel : ScopedViewModel
    {


        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;
        private readonly IEtcService _etcService;
        protected readonly IUIThreadService _uiThreadService;
        /// <summary>
        /// Receives its services by injection and runs the base class setup through InitializeBase.
        /// </summary>
        public SSInformationPageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IEtcService etcService,
           IUIThreadService uiThreadService) : base()
        {
            _deviceManager = deviceManager;
            _navigationService = navigationService;
            _etcService = etcService;
            InitializeBase();
            _uiThreadService = uiThreadService;
        }
        /// <summary>
        /// Left empty because this page subscribes to no events.
        /// </summary>
        protected override void RegisterHandlers()
        {

        }
        protected override void UnregisterHandlers()
        {

        }
        private string _brandName;
        private string _versionTextBlock;
        private string _version;
        private string _storeVersion;
        private bool _updateAvailable;
        private string _contactsText;
        /// <summary>
        /// Created lazily by IsUpdateAvailable on first use and reused by later checks.
        /// </summary>
        public StoreContext context;
        /// <summary>
        /// Forwards straight to the navigation service; parameter is passed through unchanged and
        /// may be null.
        /// </summary>
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }


        protected override void Initialize()
        {
            // Get Current Version
            Version? osVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // The version comes from the executing assembly's name, formatted with dots, for
            // example 1.2.3.0.
            Version = osVersion.ToString();

            UpdateAvailable = false;

            BrandName = ResourceExtensions.GetLocalized("MNU_BrandName") + " " + ResourceExtensions.GetLocalized("MNU_SmartSwitch");
            // Written to the backing field directly, so no change notification is raised for
            // VersionTextBlock here.
            _versionTextBlock = ResourceExtensions.GetLocalized("MSG_Version") + " " + Version;
            ContactsText = ResourceExtensions.GetLocalized("MNU_Contact") + " : support@vendor.example";
        }

        protected override void Uninitialize()
        {
            // A dialog still open when the page is torn down is hidden through the UI thread
            // service, because WinUI controls must be touched from the UI thread.
            if (_dialog != null)
            {
                _uiThreadService.UpdateUIThread(new DispatcherQueueHandler(() =>
                {
                    _dialog.Hide();
                }));
            }
            base.Uninitialize();
            return;
        }
        public DeviceEvent GetDeviceStatus()
        {
            return _deviceManager.GetDeviceStatus();
        }
        public bool IsNetWorkConnectionCheck()
        {
            return _etcService.IsNetWorkConnectionCheck();
        }
        /// <summary>
        /// Fire-and-forget wrapper: the result of IsUpdateAvailable is discarded, and neither
        /// StoreVersion nor UpdateAvailable is changed here.
        /// </summary>
        public async void GetStoreVersion()
        {
            await IsUpdateAvailable();
        }
        public async Task<bool> IsUpdateAvailable()
        {
            try
            {
                if (context == null)
                {
                    context = StoreContext.GetDefault();
                }

                // Desktop apps must tie the store context to a window handle before calling store
                // APIs, so the main window handle is attached first.
                var hwnd = WinRT.Interop.WindowNative.GetWindowHandle(App.Current.GetMainWindow());
                WinRT.Interop.InitializeWithWindow.Initialize(context, hwnd);
                IReadOnlyList<StorePackageUpdate> updates =
        await context.GetAppAndOptionalStorePackageUpdatesAsync();

                // Only updates whose package family name matches the fixed name count. An empty
                // list or no match falls through to false.
                if (updates.Count > 0)
                {
                    string myFamilyName = "YOUR_PACKAGE_FAMILY_NAME";
                    var filteredUpdates = updates.Where(u => u.Package.Id.FamilyName == myFamilyName).ToList();

                    if (filteredUpdates.Count > 0)
                    {
                        Logger.Instance.LogMessage("Update available");
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any store or interop failure is logged and reported as no update, so the method
                // returns false instead of throwing.
                Logger.Instance.WriteErrorLog(exception, "");
            }

            return false;
        }
        public async Task ShowPopupForNetWorkNotConnected()
        {
            // Informational popup with one confirm button; the dialog is released once the user
            // closes it.
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Max540);

            _dialog.Title = ResourceExtensions.GetLocalized("MSG_FWU_LiveUpdate2");
            _dialog.Content = (ResourceExtensions.GetLocalized("MSG_WebSyncLoginConnectFailRetry"));

            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");

            await _dialog.ShowAsync();

            ReleaseDialog();


        }
        public async Task ShowPopupForUpdateAvailable()
        {
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Max540);
            // StoreVersion fills the format placeholder. Every "()" is then stripped from the
            // whole message, so "Update now ()" becomes "Update now ".
            String strMessage = String.Format(ResourceExtensions.GetLocalized("MSG_NewVersionNotice3"), StoreVersion) + " " + ResourceExtensions.GetLocalized("MSG_UpdateLatestVersionNow").Replace("()", "");
            strMessage = strMessage.Replace("()", "");

            _dialog.Title = ResourceExtensions.GetLocalized("MSG_FWU_LiveUpdate2");
            _dialog.Content = strMessage;

            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MSG_FWU_LiveUpdate2");
            _dialog.Action2ButtonText = ResourceExtensions.GetLocalized("MNU_Cancel");

            // Action1 opens the store page. The handler is attached to this dialog instance only,
            // and Action2 just closes it.
            _dialog.Action1ButtonClick += OnUpdateDialogClick;
            await _dialog.ShowAsync();
            ReleaseDialog();

        }

        public async Task ShowPopupForUpdateUnAvailable()
        {
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Max540);

            _dialog.Title = ResourceExtensions.GetLocalized("MSG_FWU_LiveUpdate2");
            // Content is a view built from the current Version and the localized latest-version
            // text.
            _dialog.Content = new SmartSwitchUpdateDialog(false, Version, ResourceExtensions.GetLocalized("MSG_InstalledLatestVersion"), "", false);
            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Confirm");
            await _dialog.ShowAsync();
            ReleaseDialog();
        }

        /// <summary>
        /// Opens the store product page by URI. Success, failure and any exception are only written
        /// to the console, with nothing shown to the user.
        /// </summary>
        private async void OnUpdateDialogClick(OneUIDialog sender, ContentDialogButtonClickEventArgs args)
        {
            try
            {
                var success = await Launcher.LaunchUriAsync(new Uri("ms-windows-store://pdp/?ProductId=YOUR_PRODUCT_ID"));
                if (success)
                {
                    Console.WriteLine("Store page opened successfully.");
                }
                else
                {
                    Console.WriteLine("Failed to open Store page.");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }

        public async Task CheckSoftwareUpdate()
        {
            // Without a network, only the failure popup is shown and no store query runs.
            if (!IsNetWorkConnectionCheck())
            {
                await ShowPopupForNetWorkNotConnected();
                return;
            }
            CreateDialog(_xamlRoot, DialogWidthSizeEnum.Max540);

            _dialog.Title = ResourceExtensions.GetLocalized("MSG_FWU_LiveUpdate2");
            _dialog.Action1ButtonText = ResourceExtensions.GetLocalized("MNU_Cancel");
            _dialog.Content = new SSInformationCheckingForUpdateDialog();
            // Not awaited yet: this task completes only when the user closes the dialog, for
            // example with Cancel.
            Task<OneUIContentDialogResult> resultTask = _dialog.ShowAsync();
            // The store query runs on a thread pool task so it can race the dialog. Exceptions are
            // turned into false rather than propagated.
            var updateTask = Task.Run(async () =>
            {
                try
                {
                    return await IsUpdateAvailable();
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Update check failed: " + ex.Message);
                    return false;
                }
            });

            // If the user cancels first, the dialog is released and no result popup follows,
            // though the query keeps running in the background.
            Task completedTask = await Task.WhenAny(resultTask, updateTask);
            // Released before either result popup calls CreateDialog again.
            ReleaseDialog();

            if (completedTask == updateTask)
            {
                // Reading Result does not block here because updateTask has already completed.
                if (updateTask.Result)
                {
                    await ShowPopupForUpdateAvailable();
                }
                else
                {
                    await ShowPopupForUpdateUnAvailable();
                }

            }

        }

        /// <summary>
        /// The properties below raise change notifications through SetProperty so the page bindings
        /// refresh.
        /// </summary>
        public string BrandName
        {
            get => _brandName;
            set => SetProperty(ref _brandName, value);
        }
        public string VersionTextBlock
        {
            get => _versionTextBlock;
            set => SetProperty(ref _versionTextBlock, value);
        }
        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }
        public string StoreVersion
        {
            get => _storeVersion;
            set => SetProperty(ref _storeVersion, value);
        }
        public bool UpdateAvailable
        {
            get => _updateAvailable;
            set => SetProperty(ref _updateAvailable, value);
        }
        public string ContactsText
        {
            get => _contactsText;
            set => SetProperty(ref _contactsText, value);
        }
    }
}
