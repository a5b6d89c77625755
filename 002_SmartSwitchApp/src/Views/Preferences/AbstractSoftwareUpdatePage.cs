/*
 * Empty abstract page type that fixes BindedPage's view model to SoftwareUpdatePageViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Preferences;

namespace SmartSwitchApp.Views.Preferences
{
    public abstract class AbstractSoftwareUpdatePage : BindedPage<SoftwareUpdatePageViewModel>
    {
    }
}
