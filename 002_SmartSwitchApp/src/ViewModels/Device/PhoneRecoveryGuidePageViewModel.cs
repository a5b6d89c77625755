/*
 * Holds the link to a recovery guide page and lets the view set its language. Initialize stores a
 * base link ending in lang=, and ParseParameter then appends a language tag. That tag is the
 * navigation parameter when it is a string, otherwise the current UI culture name. NavigateToPage
 * passes page types straight to the navigation service.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Core.Utils.Logger;
using Windows.System;
using Microsoft.UI.Xaml.Media;
using SmartSwitchApp.Core.Utils;
using static SmartSwitchApp.Helpers.ResourceExtensions;
using SmartSwitchApp.Views.Device;
using Samsung.OneUI.WinUI.Controls;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;

namespace SmartSwitchApp.ViewModels.Device
{
    public class PhoneRecoveryGuidePageViewModel : ScopedViewModel
    {
        private string _phoneRecoverGuideHyperLink;
        public string PhoneRecoverGuideHyperLink
        {
            get => _phoneRecoverGuideHyperLink;
            set => SetProperty(ref _phoneRecoverGuideHyperLink, value);
        }

        private readonly INavigationService _navigationService;

        public PhoneRecoveryGuidePageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
            InitializeBase();
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        /// <summary>
        /// Opens the guide in the language passed in, else in the window's language.
        /// </summary>
        public void ParseParameter(object parameter)
        {
            string language = parameter as string ?? System.Globalization.CultureInfo.CurrentUICulture.Name;
            // Relies on the link already set in Initialize. end is the index just past lang=, and
            // everything after it is cut before the new language is appended, so repeated calls
            // replace the tag instead of stacking them. For example, a link ending in ?lang=en-US
            // given "de-DE" ends in ?lang=de-DE.
            int end = PhoneRecoverGuideHyperLink.IndexOf("lang=", StringComparison.Ordinal) + "lang=".Length;
            PhoneRecoverGuideHyperLink = PhoneRecoverGuideHyperLink.Substring(0, end) + language;
        }

        protected override void Initialize()
        {
            PhoneRecoverGuideHyperLink = "https://guide.example/recovery_guide/firmware/emergencyrecovery/?lang=";
        }
    }
}
