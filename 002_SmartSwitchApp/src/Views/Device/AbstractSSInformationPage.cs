/*
 * Declares an empty abstract page base whose view model is SSInformationPageViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

public abstract class AbstractSSInformationPage : BindedPage<SSInformationPageViewModel>
{
}
