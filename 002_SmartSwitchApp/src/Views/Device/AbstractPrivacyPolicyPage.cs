/*
 * Abstract page base that fixes the view model type to PrivacyPolicyPageViewModel for derived
 * pages.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

public abstract class AbstractPrivacyPolicyPage : BindedPage<PrivacyPolicyPageViewModel>
{
    /// <summary>
    /// Protected, so only derived pages can construct it.
    /// </summary>
    protected AbstractPrivacyPolicyPage(){}
}
