/*
 * Builds the localized title and description for a page that asks the user to update the app
 * manually. It follows the download page but uses the update resource keys. Both values are set
 * once in the constructor and can only be set privately.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System.Globalization;
using System.Net.Http;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ManualUpdateSmartSwitchApkPageViewModel : ScopedViewModel
    {
        private string _manualUpdateSmartSwitchApkTitle;
        public string ManualUpdateSmartSwitchApkTitle
        {
            get => _manualUpdateSmartSwitchApkTitle;
            private set => SetProperty(ref _manualUpdateSmartSwitchApkTitle, value);
        }
        private string _manualUpdateSmartSwitchApkDescription;
        public string ManualUpdateSmartSwitchApkDescription
        {
            get => _manualUpdateSmartSwitchApkDescription;
            private set => SetProperty(ref _manualUpdateSmartSwitchApkDescription, value);
        }

        public ManualUpdateSmartSwitchApkPageViewModel()
        {
            // Looked up once and used to fill the {0} slot of both format strings below.
            var mnu_ss = "MNU_SmartSwitch".GetLocalized();

            ManualUpdateSmartSwitchApkTitle = string.Format(CultureInfo.CurrentCulture,
                @"MSG_UpdateSSMRequire1".GetLocalized(), mnu_ss);

            // The second petition text is joined with one space after the formatting step, so it
            // is not itself run through string.Format.
            ManualUpdateSmartSwitchApkDescription = string.Format(CultureInfo.CurrentCulture,
                    @"MSG_UpdateSSM4BnRSuggestion2".GetLocalized(), mnu_ss)
                + " " + "MSG_UpdateSSM4BnRPetition2".GetLocalized();
        }
    }
}
