/*
 * On each navigation the recovery guide page hands the navigation parameter to its view model,
 * typed through the abstract BindedPage base.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;

using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device
{
    public sealed partial class PhoneRecoveryGuidePage : AbstractPhoneRecoveryGuidePage
    {
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Runs on every arrival, back navigation included, so the view model reparses whatever
            // parameter came with it.
            ViewModel.ParseParameter(e.Parameter);
        }
    }

    public abstract class AbstractPhoneRecoveryGuidePage : BindedPage<PhoneRecoveryGuidePageViewModel>;
}
