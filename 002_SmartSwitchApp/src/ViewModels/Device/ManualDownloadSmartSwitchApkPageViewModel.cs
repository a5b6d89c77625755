/*
 * Builds the localized title and description for a page that asks the user to download the app
 * manually. Both texts are computed once in the constructor, and their setters are private, so
 * they do not change afterwards.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System.Globalization;
using System.Net.Http;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ManualDownloadSmartSwitchApkPageViewModel : ScopedViewModel
    {
        private string _manualDownloadSmartSwitchApkTitle;
        public string ManualDownloadSmartSwitchApkTitle
        {
            get => _manualDownloadSmartSwitchApkTitle;
            private set => SetProperty(ref _manualDownloadSmartSwitchApkTitle, value);
        }
        private string _manualDownloadSmartSwitchApkDescription;
        public string ManualDownloadSmartSwitchApkDescription
        {
            get => _manualDownloadSmartSwitchApkDescription;
            private set => SetProperty(ref _manualDownloadSmartSwitchApkDescription, value);
        }

        public ManualDownloadSmartSwitchApkPageViewModel()
        {
            // The MNU_SmartSwitch text is looked up once and passed as the single {0} argument to
            // both format strings below.
            var mnu_ss = "MNU_SmartSwitch".GetLocalized();

            ManualDownloadSmartSwitchApkTitle = string.Format(CultureInfo.CurrentCulture,
                @"MSG_DownloadSSMRequire1".GetLocalized(), mnu_ss);

            // The petition text is appended after a single space once formatting is done. It is
            // used as is, so braces inside it are not treated as format items.
            ManualDownloadSmartSwitchApkDescription = string.Format(CultureInfo.CurrentCulture,
                    @"MSG_DownloadSSM4BnRSuggestion2".GetLocalized(), mnu_ss)
                + " " + "MSG_DonwloadSSM4BnRPetition".GetLocalized();

        }
    }
}
