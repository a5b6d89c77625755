/*
 * Drives an in-app Store update for the app from this page. On load, OnUpdate_SmartSwitchPC is
 * queued on the UI dispatcher and awaits UpdateApp with progressUpdate as its callback. UpdateApp
 * binds a shared StoreContext to the main window, fetches available updates, keeps those matching
 * one hard-coded package family name, and downloads and installs them. Store progress reports come
 * back through the callback, which uses the dispatcher to set the bound progress value and
 * percentage text. When the install finishes, UpdateCompleted is raised and the result is logged,
 * while exceptions are logged and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Services.Store;
using WinRT.Interop;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Views.Device.Dialogs
{
    public sealed partial class SmartSwitchUpdatingDialog : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Captured at construction, so this holds the creating thread's dispatcher, which
        /// progressUpdate uses to get back onto that thread.
        /// </summary>
        DispatcherQueue _dispatcherQueue = DispatcherQueue.GetForCurrentThread();
        private double _progressBarValue;
        private string _downloadingAndInstalling;

        public SmartSwitchUpdatingDialog()
        {
            // These are set before InitializeComponent, so the bindings first read zero progress
            // and the text "0 %".
            ProgressBarValue = 0;
            FileName = "Smart Switch";
            DownloadingAndInstalling = "0 %";
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The update is queued rather than awaited, so the load handler returns at once and
            // the update starts on a later dispatcher pass.
            _dispatcherQueue.TryEnqueue(() => OnUpdate_SmartSwitchPC());
        }

        public async Task UpdateApp(AppDownloadProgressChange? progressDelgate)
        {

            try
            {
                // The context is static, so the first dialog creates it and later instances reuse
                // the same object.
                if (context == null)
                {
                    context = StoreContext.GetDefault();
                }


                var hWnd = WindowNative.GetWindowHandle(((App)App.Current).GetMainWindow());
                // Desktop apps must give the Store context a window handle so that its dialogs
                // have an owner window.
                InitializeWithWindow.Initialize(context, hWnd);

                // Get list of updates
                IReadOnlyList<StorePackageUpdate> updates = await context.GetAppAndOptionalStorePackageUpdatesAsync();
                if (updates.Count > 0)
                {
                    string myFamilyName = "SAMSUNGELECTRONICSCO.LTD.SamsungSmartSwitch_3c1yjt4zspk6g";

                    // If nothing matches, nothing is downloaded and UpdateCompleted is not raised.
                    var displayableUpdates = updates
                        .Where(u => u.Package.Id.FamilyName == myFamilyName)
                        .ToList();

                    if (displayableUpdates.Count > 0)
                    {
                        var asyncInfo = context.RequestDownloadAndInstallStorePackageUpdatesAsync(displayableUpdates);
                        asyncInfo.Progress = async (asyncInfo, progress) =>
                        {
                            await Task.Run(() =>
                            {
                                // The download fraction is scaled to a whole percent, and the cast
                                // truncates, so 0.375 becomes 37.
                                progressDelgate?.Invoke((int)(progress.PackageDownloadProgress * 100));
                            });
                        };

                        var result = await asyncInfo.AsTask();
                        // This is raised after the task ends whatever OverallState is, and the
                        // state is only logged.
                        OnUpdateCompleted();
                        Logger.Instance.LogMessage($"StorePackageUpdateResult : {result.OverallState}");
                    }
                }
            }
            catch (Exception e)
            {
                // Store failures end here, so the caller sees a normal completion and
                // UpdateCompleted is never raised.
                Logger.Instance.WriteErrorLog(e, "");
            }

        }

        public event EventHandler UpdateCompleted;
        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnUpdateCompleted()
        {
            UpdateCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// This is async void so the dispatcher can queue it, and the catch keeps exceptions from
        /// escaping the void method.
        /// </summary>
        public async void OnUpdate_SmartSwitchPC()
        {
            try
            {
                await UpdateApp(progressUpdate);
            }
            catch (Exception e)
            {
                Logger.Instance.WriteErrorLog(e, "");
            }
        }

        private void progressUpdate(int progress)
        {
            // Progress arrives on a thread-pool thread, so the bound properties are set through
            // the queue; 37 gives the value 37 and the text "37 %".
            _dispatcherQueue.TryEnqueue(() =>
            {
                ProgressBarValue = progress;
                DownloadingAndInstalling = progress + " %";
            });

            Debug.WriteLine(progress);
        }
        public double ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }

            set
            {
                _progressBarValue = value;
                OnPropertyChanged("ProgressBarValue");
            }
        }


        public string DownloadingAndInstalling
        {
            get { return _downloadingAndInstalling; }

            set
            {
                _downloadingAndInstalling = value;
                OnPropertyChanged("DownloadingAndInstalling");
            }
        }

        /// <summary>
        /// When no argument is given, CallerMemberName fills in the calling member's name.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public delegate void AppDownloadProgressChange(int percent);

        /// <summary>
        /// Shared by every instance of the dialog and set on the first UpdateApp call.
        /// </summary>
        private static StoreContext? context = null;

        public string FileName { get; set; }
        public string VersionName { get; set; }
        public bool IsIndeterminate { get; set; }

    }
}
