/*
 * Backs a privacy and license consent page. It splits localized sentences at a placeholder into
 * before and after parts, tracks two consent checkboxes, and shows a content dialog. Continue is
 * enabled only when both boxes are checked. The dialog field comes from the base class:
 * ShowPopupForContentDialog creates and releases it, and Uninitialize hides one that is still
 * open.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views.Device;
using System;
using System.Threading.Tasks;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Device
{
    public class PrivacyPolicyPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IUIThreadService _uiThreadService;
        private readonly IFUSService _fusService;

        private string _firstPrivacyNoticeText;
        public string FirstPrivacyNoticeText
        {
            get => _firstPrivacyNoticeText;
            set => SetProperty(ref _firstPrivacyNoticeText, value);
        }

        private string _secondPrivacyNoticeText;
        public string SecondPrivacyNoticeText
        {
            get => _secondPrivacyNoticeText;
            set => SetProperty(ref _secondPrivacyNoticeText, value);
        }

        private string _firstAcceptTermText;
        public string FirstAcceptTermText
        {
            get => _firstAcceptTermText;
            set => SetProperty(ref _firstAcceptTermText, value);
        }

        private string _secondAcceptTermText;
        public string SecondAcceptTermText
        {
            get => _secondAcceptTermText;
            set => SetProperty(ref _secondAcceptTermText, value);
        }

        private bool _isLicenseAgreementChecked;
        public bool IsLicenseAgreementChecked
        {
            get => _isLicenseAgreementChecked;
            set
            {
                // SetProperty returns true only when the value actually changed, so
                // IsContinueButtonEnabled is re-announced only on a real change.
                if (SetProperty(ref _isLicenseAgreementChecked, value))
                {
                    OnPropertyChanged(nameof(IsContinueButtonEnabled));
                }
            }
        }

        private bool _isPersonalInforChecked;
        public bool IsPersonalInforChecked
        {
            get => _isPersonalInforChecked;
            set
            {
                if (SetProperty(ref _isPersonalInforChecked, value))
                {
                    OnPropertyChanged(nameof(IsContinueButtonEnabled));
                }
            }
        }

        /// <summary>
        /// Computed on every read with no backing field, so bindings learn of changes only through
        /// the two checkbox setters.
        /// </summary>
        public bool IsContinueButtonEnabled => IsLicenseAgreementChecked && IsPersonalInforChecked;

        public PrivacyPolicyPageViewModel(INavigationService navigationService, IUIThreadService uiThreadService, IFUSService fusService)
        {
            _navigationService = navigationService;
            _uiThreadService = uiThreadService;
            _fusService = fusService;
            InitializeBase();
        }

        protected override void Initialize()
        {
            // Item1 is the text before the placeholder and Item2 the text after it. The notice
            // sentence fills the First and Second notice properties, and the license sentence
            // fills the two accept-term properties.
            Tuple<string, string> firstPrivacyNoticeText = GetTextFromResources("MSG_CheckOurPrivacyNotice1".GetLocalized());
            FirstPrivacyNoticeText = firstPrivacyNoticeText.Item1;
            SecondPrivacyNoticeText = firstPrivacyNoticeText.Item2;

            Tuple<string, string> firstAcceptTermText = GetTextFromResources("MSG_AcceptTheTermsOfTheLicense".GetLocalized());
            FirstAcceptTermText = firstAcceptTermText.Item1;
            SecondAcceptTermText = firstAcceptTermText.Item2;
        }

        protected override void Uninitialize()
        {
            // Hide is queued through the UI thread service because the dialog is a UI element;
            // with no dialog open, only the base cleanup runs.
            if (_dialog != null)
                _uiThreadService.UpdateUIThread(() => { _dialog.Hide(); });

            base.Uninitialize();
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }

        public Tuple<string, string> GetTextFromResources(string inputText)
        {
            // Both {0} and %s count as the placeholder, and changing {0} to %s lets one search
            // handle either. Only the first occurrence splits the text: "Read {0} and agree" gives
            // ("Read ", " and agree"). With no placeholder, both parts are empty strings.
            inputText = inputText.Replace("{0}", "%s");

            Tuple<string, string> returnTuple = Tuple.Create("", "");

            int index = inputText.IndexOf("%s");
            if (index != -1)
            {
                string beforeS = inputText.Substring(0, index);
                string afterS = inputText.Substring(index + 2);

                returnTuple = Tuple.Create(beforeS, afterS);
            }
            return returnTuple;
        }


        public async Task ShowPopupForContentDialog(XamlRoot root, string content)
        {
            // The dialog exists only for this call: it is created at medium width, given the plain
            // text and a confirm label, awaited until closed, and then released.
            CreateDialog(root, DialogWidthSizeEnum.Medium);
            _dialog.Content = content;
            _dialog.Action2ButtonText = "MNU_Confirm".GetLocalized();
            await _dialog.ShowAsync();

            ReleaseDialog();
        }
        public void ShowPrivacyNotice()
        {
            // Does nothing when no IFUSService was supplied.
            _fusService?.ShowPrivacyPolicy();
        }
    }
}
