#pragma warning disable CS0105
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Samsung.OneUI.WinUI.Utils.Extensions;
using SmartSwitchApp;
using SmartSwitchApp.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using WinUIEx;
// Notes on disabled warnings:
// CS0105: https://github.com/microsoft/microsoft-ui-xaml/issues/7951
//
namespace SmartSwitchApp
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IApplicationOverrides")]
    public partial class App : global::Microsoft.UI.Xaml.Application, global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private bool _isFirstTimeRunning = true;

        private static Window _mainWindow;

        private readonly List<Type> _pageAttributes = new List<Type>();
        private readonly string[] _nameSpaceViewModels = {
            "SmartSwitchApp.ViewModels",
            "SmartSwitchApp.ViewModels.Device",
            "SmartSwitchApp.ViewModels.Backup",
            "SmartSwitchApp.ViewModels.Backup.Detail",
            "SmartSwitchApp.ViewModels.Backup.Progress",
            "SmartSwitchApp.ViewModels.Backup.Result",
            "SmartSwitchApp.ViewModels.Backup.Second", 
            "SmartSwitchApp.ViewModels.Restore",
            "SmartSwitchApp.ViewModels.Restore.Progress", 
            "SmartSwitchApp.ViewModels.Restore.Result", 
            "SmartSwitchApp.ViewModels.Preferences", 
            "SmartSwitchApp.ViewModels.Sync"
        };
        private readonly string[] _nameSpaceViews = {
            "SmartSwitchApp.Views",
            "SmartSwitchApp.Views.Device",
            "SmartSwitchApp.Views.Backup",
            "SmartSwitchApp.Views.Backup.DetailPages",
            "SmartSwitchApp.Views.Backup.Progress",
            "SmartSwitchApp.Views.Backup.Result",
            "SmartSwitchApp.Views.Backup.Second", 
            "SmartSwitchApp.Views.Restore", 
            "SmartSwitchApp.Views.Restore.Progress", 
            "SmartSwitchApp.Views.Restore.Result",
            "SmartSwitchApp.Views.Preferences",
            "SmartSwitchApp.Views.Sync"
        };

        private readonly string _nameSpacePageAttributes = "SmartSwitchApp.Attributes.PageAttributes";
        private readonly string _appNameSpaceService = "SmartSwitchApp.Services";
        private readonly string _coreNameSpaceService = "SmartSwitchApp.Core.Services";

        /// <summary>
        /// Initializes the singleton application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            // don't run while the app is already running.
            if (CheckDuplicatedRun())
            {
                Exit();
                return;
            }

            this.InitializeComponent();

            Services = ConfigureServices();
            Scope = Services.CreateScope();

            ConfigurePageInformations();

            var etcService = Services.GetService<Core.IServices.IEtcService>();
            etcService.InitEtcService();

            // 경로 체크 해서 클라우드면 로컬 경로로
            CheckDefaultFolder(etcService);

            var preferenceService = Services.GetService<Services.Interfaces.IPreferenceService>();
            preferenceService.LoadPreferenceSetting();

            Utils.AppEnvironment.InitAppSettings(etcService);

            Core.Utils.Logger.Logger.Instance.InitializeConfiguration(etcService);
            Core.Utils.Logger.Logger.Instance.LogMessage($"SmartSwitch was been started. version : {Assembly.GetExecutingAssembly().GetName().Version}");

            string appLanguage = Utils.SmartSwitchSetupUtil.GetCustomAppLanguage();
            if (!string.IsNullOrEmpty(appLanguage))
            {
                Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride = appLanguage;
            }
            else
            {
                Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride = string.Empty;
            }
        }

        private void ConfigurePageInformations()
        {
            var pageInformations = Services.GetService<Services.Interfaces.IPageInformations>();
            for (int i = 0; i < _nameSpaceViews.Length; i++)
            {
                var types = GetTypesInNamespace(Assembly.GetExecutingAssembly(), _nameSpaceViews[i])
                        .Where(wh =>
                        {
                            return wh.GetCustomAttributes().Any(_attribute =>
                            {
                                return _pageAttributes.Contains(_attribute.GetType());
                            });
                        })
                        .ToArray();
                foreach (var type in types)
                {
                    var attribute = type.GetCustomAttributes()
                        .FirstOrDefault(_attribute =>
                        {
                            return _pageAttributes.Contains(_attribute.GetType());
                        })
                        .GetType();
                   pageInformations.AddPageAttribute(type, attribute);
                }
            }
        }

        /// <summary>
        /// Gets the current <see cref="App"/> instance in use
        /// </summary>
        public new static App Current => (App)Application.Current;

        /// <summary>
        /// Gets the <see cref="ServiceProvider"/> instance to resolve application services.
        /// </summary>
        public IServiceProvider Services { get; }

        public IServiceScope Scope { get; private set; }

        /// <summary>
        /// Configures the services for the application.
        /// </summary>
        private IServiceProvider ConfigureServices()
        {
            var services = new ServiceCollection();
            try
            {
                var appServices = GetTypesInNamespace(Assembly.GetAssembly(typeof(Services.NavigationService)), _appNameSpaceService).Where(wh => wh.GetInterface("IDependencyInjection") != null);
                var coreServices = GetTypesInNamespace(Assembly.GetAssembly(typeof(Core.Services.DeviceManager)), _coreNameSpaceService).Where(wh => wh.GetInterface("IDependencyInjection") != null);

                var services_dic = appServices.Concat(coreServices).ToDictionary(sel => sel.GetInterfaces().FirstOrDefault(wh => wh.GetInterface("IDependencyInjection") != null), sel => sel);
                foreach (var service in services_dic)
                {
                    services.TryAddSingleton(service.Key, service.Value);
                }

                for (int i = 0; i < _nameSpaceViewModels.Length; i++)
                {
                    var last_types = GetTypesInNamespace(Assembly.GetExecutingAssembly(), _nameSpaceViewModels[i]).Where(wh => !wh.IsNested).ToArray();
                    foreach (var type in last_types)
                    {
                        if (type.IsSubclassOf(typeof(TransientViewModel)))
                            services.TryAddTransient(type);
                        else
                            services.TryAddScoped(type);
                    }
                }
                foreach (var attribute in GetTypesInNamespace(Assembly.GetExecutingAssembly(), _nameSpacePageAttributes))
                {
                    _pageAttributes.Add(attribute);
                }
            }
            catch (Exception ex)
            {
                Core.Utils.Logger.Logger.Instance.WriteErrorLog(ex);
            }
            return services.BuildServiceProvider();
        }

        public void ResetScope()
        {
            Scope.Dispose();
            Scope = Services.CreateScope();
        }

        private bool IsAllowPP()
        {
            bool allow = false;
            try
            {
                var settings = Windows.Storage.ApplicationData.Current.LocalSettings;
                var isAllow = settings.Values["AllowPrivatePolicy"];
                if (isAllow == null)
                {
                    settings.Values["AllowPrivatePolicy"] = "false";
                }
                else//isAllow is not null
                {
                    if (isAllow.ToString() == "true")
                        allow = true;
                }
            }
            catch (Exception)
            {
                allow = true;
            }

            return allow;
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used such as when the application is launched to open a specific file.
        /// </summary>
        /// <param name="args">Details about the launch request and process.</param>
        protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
        {
            try
            {
                if (_isFirstTimeRunning)
                {
                    _isFirstTimeRunning = false;

                    _mainWindow = new AppShell();
                    (_mainWindow as Window).ExtendsContentIntoTitleBar = true;

                    Helpers.WindowHelper.IsResizable(_mainWindow, true);
                    var zoomRate = Helpers.WindowHelper.Resize(_mainWindow, 914, 657, true);
                    Helpers.WindowHelper.SetMinWindowSize(_mainWindow);
                    _mainWindow.CenterOnScreen();

                    if (zoomRate > 96)
                    {
                        var position = new Windows.Graphics.PointInt32() { X = 0, Y = 0 };
                        var area = Helpers.WindowHelper.GetDisplayArea();

                        if (area.WorkArea.Width > _mainWindow.AppWindow.Size.Width)
                        {
                            position.X = (area.WorkArea.Width - _mainWindow.AppWindow.Size.Width) / 2;
                        }

                        if (area.WorkArea.Height > _mainWindow.AppWindow.Size.Height)
                        {
                            position.Y = (area.WorkArea.Height - _mainWindow.AppWindow.Size.Height) / 2;
                        }

                        _mainWindow.Move(position.X, position.Y);
                    }

                    _mainWindow.SetAdjustBar(GetCurrentTheme());
                    _mainWindow.SetIcon("Assets\\Logo\\SmartSwitch.ico");

                    this.UnhandledException += (sender, e) =>
                    {
                        Core.Utils.Logger.Logger.Instance.WriteErrorLog(e.Exception);
                    };
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    AppDomain.CurrentDomain.FirstChanceException += (sender, eventArgs) =>
                    {
                        Core.Utils.Logger.Logger.Instance.WriteErrorLog(eventArgs.Exception);
                    };

                    _mainWindow.Activate();

                    if (!IsAllowPP())
                    {
                        Services.GetService<Services.Interfaces.INavigationService>()
                            .Navigate<Views.Device.PrivacyPolicyPage>();
                    }
                    else
                    {
                        Services.GetService<Services.Interfaces.INavigationService>()
                            .Navigate<Views.DeviceShellPage>();
                        Services.GetService<Core.IServices.IDeviceManager>().InitDeviceManager();
                        Task.Run(async () =>
                        {
                            await Task.Delay(500);
                            var etcService = Services.GetService<Core.IServices.IEtcService>();
                            if (etcService.IsNetWorkConnectionCheck())
                            {
                                etcService.GetNotice(true);
                            }
                        });
                    }

                    TrySmartSwitchSetup();
                    var fUSService = Services.GetService<Core.IServices.IFUSService>();
                    fUSService.InitFUSService();
                };
            }
            catch (Exception ex)
            {
                Core.Utils.Logger.Logger.Instance.WriteErrorLog(ex);
            }
        }

        [System.Security.SecurityCritical]
        void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            Core.Utils.Logger.Logger.Instance.WriteErrorLog((Exception)e.ExceptionObject);
        }

        private static Type[] GetTypesInNamespace(Assembly assembly, string nameSpace)
        {
            return assembly.GetTypes()
                .Where(wh => string.Equals(wh.Namespace, nameSpace, StringComparison.Ordinal))
                .ToArray();
        }

        public Window GetMainWindow() =>  _mainWindow;

        private void TrySmartSwitchSetup()
        {
            if (!Utils.SmartSwitchSetupUtil.IsServiceInstalled())
            {
                Utils.SmartSwitchSetupUtil.InstallService();
            }
        }

        private bool CheckDuplicatedRun()
        {
            using(Process current = Process.GetCurrentProcess())
            {
                Process[] processes = Process.GetProcessesByName(current.ProcessName);
                if (processes.Length > 1)
                {
                    return true;
                }
            }

            return false;
        }

        private Microsoft.UI.Xaml.ElementTheme GetCurrentTheme()
        {
            ElementTheme theme = ElementTheme.Default;

            var window = GetMainWindow();
            if (window != null)
            {
                var content = window.Content as FrameworkElement;
                if (content != null && content.ActualTheme != ElementTheme.Default)
                {
                    theme = content.ActualTheme;
                }
            }

            return theme;
        }

        private void CheckDefaultFolder(Core.IServices.IEtcService etcService)
        {
            var backupFolderPath = etcService.GetDefaultFolder();
            var listPath = Utils.CloudsSyncFoldersUtil.GetListFolder();
            var isOneDrive = listPath.Any(path => backupFolderPath.StartsWith(path));
            var hasPermission = Utils.CloudsSyncFoldersUtil.HasPermission(backupFolderPath);

            Core.Utils.Logger.Logger.Instance.LogMessage($"Folder Path: {backupFolderPath}, isOneDrive: {isOneDrive}, hasPermission: {hasPermission}");

            if (isOneDrive || !hasPermission)
            {
                var defaultFolderPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Samsung", "SmartSwitch");
                if (!System.IO.Directory.Exists(defaultFolderPath))
                {
                    System.IO.Directory.CreateDirectory(defaultFolderPath);
                }

                etcService.SetDefaultFolder(defaultFolderPath);
            }
        }
    }
}
#pragma warning restore CS0105
