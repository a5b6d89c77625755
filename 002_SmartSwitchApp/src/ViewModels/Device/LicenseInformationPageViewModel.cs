/*
 * Loads a text file named Announcement.txt from the folder of the running executable into
 * LicenseInformation for display. It also offers a back action that navigates only when the
 * navigation service reports it can go back.
 */
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Diagnostics;
using System.IO;

namespace SmartSwitchApp.ViewModels.Device
{
    public class LicenseInformationPageViewModel : ScopedViewModel
    {
        private string _licenseInformation;
        private readonly INavigationService _navigationService;

        public string LicenseInformation
        {
            get => _licenseInformation;
            set => SetProperty(ref _licenseInformation, value);
        }

        public LicenseInformationPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
            InitializeBase();
        }

        public void GoBack()
        {
            if (_navigationService.CanGoBack)
                _navigationService.GoBack();
        }

        protected override void Initialize()
        {
            using Process process = Process.GetCurrentProcess();
            // MainModule.FileName is the full path of the executable; only its directory is used
            // below to build the file path.
            string AppPath = process.MainModule.FileName;

            try
            {
                // Any failure to open or read the file is swallowed, leaving LicenseInformation at
                // its previous value, which is null if it was never set.
                using var reader = File.OpenText($"{Path.GetDirectoryName(AppPath)}\\Announcement.txt");
                LicenseInformation = reader.ReadToEnd();
            }
            catch
            {
                return;
            }
        }
    }
}
