/*
 * Backs the withdrawal-of-consent preferences page, with a checkbox tied to the Withdrawal setting
 * and a description text. LoadSettingData must run to populate both. After that, each checkbox
 * change writes straight to the current setting.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Preferences
{
    public partial class WithdrawalPageViewModel : ScopedViewModel
    {
        private readonly IPreferenceService _preferenceInformation;
        private bool _withdrawalCheckBoxIsChecked;
        private string _withdrawalDescriptionTextBlock;

        public WithdrawalPageViewModel(IPreferenceService preferenceInformation)
        {
            _preferenceInformation = preferenceInformation;
            InitializeBase();
        }

        public void LoadSettingData()
        {
            WithdrawalCheckBoxIsChecked = _preferenceInformation.CurrentSetting.Withdrawal;
            // Joins the two localized description parts with a newline into one text block.
            WithdrawalDescriptionTextBlock = ResourceExtensions.GetLocalized("MSG_WithdrawalOfConsentDescription1") + "\n" + ResourceExtensions.GetLocalized("MSG_WithdrawalOfConsentDescription2");
        }

        public bool WithdrawalCheckBoxIsChecked
        {
            get
            {
                return _withdrawalCheckBoxIsChecked;
            }
            set
            {
                SetProperty(ref _withdrawalCheckBoxIsChecked, value);
                // Runs after SetProperty, including when LoadSettingData sets the loaded value,
                // which writes that same value back.
                _preferenceInformation.CurrentSetting.Withdrawal = _withdrawalCheckBoxIsChecked;
            }
        }

        public string WithdrawalDescriptionTextBlock
        {
            get
            {
                return _withdrawalDescriptionTextBlock;
            }
            set
            {
                SetProperty(ref _withdrawalDescriptionTextBlock, value);
            }
        }
    }
}
