/*
 * Downloads or locates a USB driver installer, runs it hidden, and moves to the completion page
 * when it exits. DownloadFromWebApiAsync streams the file into a new GUID-named folder under local
 * app data, updating ProgressBarValue, then calls InstallDriver. InstallLocalDriver instead points
 * Driver_Path at an installer beside the executable. InstallDriver switches the bar to
 * indeterminate, launches a copy from the system temp folder and hooks program_Exit. Failures are
 * logged and lead back to the previous page.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ReinstallingPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private string _tempFolderPath;
        /// <summary>
        /// Held so that program_Exit and DisposeUSBInstallProcess can release the installer
        /// process; null when none is held.
        /// </summary>
        private Process _installUSBDriver;
        private int _progressBarValue;
        public int ProgressBarValue
        {
            get => _progressBarValue;
            set => SetProperty(ref _progressBarValue, value);
        }
        private string _url;
        public string URL
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        private bool _isIndeterminate;
        /// <summary>
        /// Set by whichever entry point ran last, the download or the local path, and read by
        /// InstallDriver.
        /// </summary>
        private string Driver_Path;

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set => SetProperty(ref _isIndeterminate, value);
        }

        public ReinstallingPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            this.IsIndeterminate = false;

            InitializeBase();
        }

        public async Task DownloadFromWebApiAsync()
        {
            _tempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Samsung\TempFiles\";
            // A new GUID-named subfolder for each call keeps downloads from separate runs apart.
            string guid = _tempFolderPath + Guid.NewGuid().ToString();

            FileSystemUtil.CreateDirectoryRecursive(new DirectoryInfo(guid));

            URL = "https://drivers.example/file/SAMSUNG_USB_Driver_for_Mobile_Phones.exe";
            Driver_Path = guid + @"\SAMSUNG_USB_Driver_for_Mobile_Phones.exe";

            try
            {
                if (File.Exists(Driver_Path))
                {
                    File.Delete(Driver_Path);
                }

                using (var httpClient = new HttpClient())
                {
                    // Get the file size
                    using (var response = await httpClient.GetAsync(URL, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();

                        // The response must carry a Content-Length. Without it, .Value throws, and
                        // the catch below turns that into a log entry and a back navigation.
                        long fileSize = response.Content.Headers.ContentLength.Value;
                        int bufferSize = 64 * 1024; // 64KB buffer
                        long totalBytesRead = 0;

                        using (var fileStream = new FileStream(Driver_Path, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            byte[] buffer = new byte[bufferSize];

                            using (var stream = await response.Content.ReadAsStreamAsync())
                            {
                                int bytesRead;
                                while ((bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                                {
                                    await fileStream.WriteAsync(buffer, 0, bytesRead);
                                    totalBytesRead += bytesRead;
                                    // Whole-number percent complete. Multiplying first keeps
                                    // integer division from truncating too early: 32,768 of 65,536
                                    // bytes gives 3,276,800 / 65,536 = 50.
                                    ProgressBarValue = (int)((totalBytesRead * 100) / fileSize);
                                }
                            }
                        }

                        // Called only after the file stream has been closed, so the installer is
                        // fully written before it is copied.
                        InstallDriver();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
                NavigateGoBack();
            }
        }

        private void InstallDriver()
        {
            IsIndeterminate = true;
            // The installer is copied into the system temp folder and run from there, overwriting
            // any earlier copy with the same name.
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(Driver_Path));
            File.Copy(Driver_Path, tempPath, true);

            var arguments = "-r -quiet -fastinstall";
            var RestoreStartInfo = new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                FileName = tempPath,
                Arguments = arguments
            };

            _installUSBDriver = new Process();
            _installUSBDriver.StartInfo = RestoreStartInfo;
            // Needed for the Exited event, and so program_Exit, to fire.
            _installUSBDriver.EnableRaisingEvents = true;
            try
            {
                // On a successful start the method returns and program_Exit takes over. A false
                // result or an exception falls through to disposing the process and navigating
                // back.
                if (_installUSBDriver.Start())
                {
                    _installUSBDriver.Exited += new System.EventHandler(program_Exit);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
            }

            DisposeUSBInstallProcess();

            NavigateGoBack();
        }

        private async void program_Exit(object sender, EventArgs e)
        {
            USBDriverHelper.IsFirstUSBDriverInstall = false;

            // _tempFolderPath is set only by the download path, so nothing is deleted after a
            // local install. When it is set, the whole TempFiles folder is removed, not only this
            // run's GUID folder.
            if (_tempFolderPath != null)
            {
                FileSystemUtil.RemoveDirectory(new DirectoryInfo(_tempFolderPath));
            }

            DisposeUSBInstallProcess();

            await Task.Delay(1000);

            NavigateToPage(typeof(ReinstallCompletedPage));
        }

        private void DisposeUSBInstallProcess()
        {
            if (_installUSBDriver != null)
            {
                _installUSBDriver.Dispose();
                _installUSBDriver = null;
            }
        }

        public async Task InstallLocalDriver()
        {
            IsIndeterminate = false;
            using Process process = Process.GetCurrentProcess();
            // DirectoryInfo built on the executable's file path makes Parent the folder that holds
            // the executable. If that folder is not found, nothing is installed and no navigation
            // happens.
            var parentProcessPath = new DirectoryInfo(process.MainModule.FileName).Parent;
            if (parentProcessPath.Exists)
            {
                Driver_Path = Path.Combine(parentProcessPath.FullName, @"ExternalReferences\Samsung_USB_Driver_AOA.exe");
                await Task.Delay(1000);
                InstallDriver();
            }
        }
        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        /// <summary>
        /// Virtual so a derived class can change where failures lead; both failure paths in this
        /// class call it.
        /// </summary>
        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        protected override void Initialize()
        {
        }
    }
}
