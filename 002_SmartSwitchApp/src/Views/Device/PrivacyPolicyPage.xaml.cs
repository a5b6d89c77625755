/*
 * Shows a consent page where the user can open the licence agreement or personal information text
 * in a dialog, or continue. A numeric language key is fixed once at construction, and both text
 * buttons build an app-package path from it, check that the file exists, fall back to the 1033
 * file if not, read the text and hand it to the view model's dialog. Continue records acceptance
 * in local settings, navigates to the device shell and then initialises the device manager.
 */
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Storage;
using Microsoft.UI.Xaml.Documents;
using SmartSwitchApp.ViewModels.Device;
using SmartSwitchApp.Attributes.PageAttributes;

namespace SmartSwitchApp.Views.Device
{
    [DevicePage]
    public sealed partial class PrivacyPolicyPage : AbstractPrivacyPolicyPage
    {
        private readonly IDeviceManager _deviceManager;
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Culture LCID used as the numeric suffix of asset file names, e.g. a culture whose LCID
        /// is 1041 selects EULA_1041.txt.
        /// </summary>
        private int _languageKey;

        public PrivacyPolicyPage()
        {
            this.InitializeComponent();
            GetLanguageKey();
            _deviceManager = App.Current.Services.GetService<IDeviceManager>();
            _navigationService = App.Current.Services.GetService<INavigationService>();
        }

        private void GetLanguageKey()
        {
            // An app-level language override wins; only when it is null or empty is the user's
            // first preferred language used.
            string languageCode = Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride;

            if (string.IsNullOrEmpty(languageCode))
            {
                languageCode = Windows.System.UserProfile.GlobalizationPreferences.Languages[0];

                int hyphenIndex = languageCode.IndexOf('-');
                if (hyphenIndex != -1)
                {
                    // Keeps the text up to and including the first hyphen plus the last two
                    // characters, e.g. "zh-Hans-CN" becomes "zh-CN" while "en-US" stays unchanged.
                    languageCode = languageCode.Substring(0, hyphenIndex + 1) + languageCode.Substring(languageCode.Length - 2);
                }
            }

            try
            {
                // CreateSpecificCulture throws on a name it cannot resolve, which the catch turns
                // into the 1033 key.
                CultureInfo culture = CultureInfo.CreateSpecificCulture(languageCode);
                _languageKey = culture.LCID;
            }
            catch (Exception)
            {
                _languageKey = 1033;
            }
        }

        private async Task<bool> IsFileExist(Uri uri)
        {
            // Any exception from the lookup, such as a missing file, yields false instead of
            // propagating.
            try
            {
                var storageFile = await StorageFile.GetFileFromApplicationUriAsync(uri);

                if (storageFile != null)
                    return true;
                else
                    return false;
            }
            catch
            {
              return false;
            }
        }

        private async Task<string> ReadTextFromFile(Uri uriPath)
        {
            try
            {
                var storageFile = await StorageFile.GetFileFromApplicationUriAsync(uriPath);
                string fileText = await Windows.Storage.FileIO.ReadTextAsync(storageFile);
                return fileText;
            }
            catch(Exception ex)
            {
                Logger.Instance.WriteErrorLog(ex);
                return string.Empty;
            }
        }

        private void PrivacyNoticeButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ShowPrivacyNotice();
        }

        private async void LicencseAgreementButton_Click(object sender, RoutedEventArgs e)
        {
            var uri = new Uri($"ms-appx:///Assets/EULA/EULA_{_languageKey}.txt");

            // The existence check runs before reading so a missing localized file switches to the
            // 1033 file rather than producing an empty dialog.
            bool isFileExist = await IsFileExist(uri);

            if (!isFileExist)
            {
                uri = new Uri("ms-appx:///Assets/EULA/EULA_1033.txt");
            }

            var stringContent = await ReadTextFromFile(uri);
            await ViewModel.ShowPopupForContentDialog(this.XamlRoot, stringContent);
        }

        private async void PersonalInforButton_Click(object sender, RoutedEventArgs e)
        {
            // Same lookup, fallback and display sequence as the licence handler, but from the
            // Privacy_Policy folder.
            var uri = new Uri($"ms-appx:///Assets/Privacy_Policy/Privacy_Policy_{_languageKey}.txt");

            bool isFileExist = await IsFileExist(uri);

            if (!isFileExist)
            {
                uri = new Uri("ms-appx:///Assets/Privacy_Policy/Privacy_Policy_1033.txt");
            }

            var stringContent = await ReadTextFromFile(uri);
            await ViewModel.ShowPopupForContentDialog(this.XamlRoot, stringContent);
        }

        private void ContinueButton_Click(object sender, RoutedEventArgs e)
        {
            // Stored as the string "true", not a bool, so readers of this setting must compare
            // strings.
            ApplicationData.Current.LocalSettings.Values["AllowPrivatePolicy"] = "true";

            // Navigation is requested before device initialisation starts.
            _navigationService.Navigate<DeviceShellPage>();
            _deviceManager.InitDeviceManager();
        }
    }
}
