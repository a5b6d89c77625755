/*
 * Declares an abstract restore-settings page typed to RestoreSettingPageViewModel, adding no
 * members of its own.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore
{
	public abstract class AbstractRestoreSettingPage : BindedPage<RestoreSettingPageViewModel>
	{
		protected AbstractRestoreSettingPage()
		{
		}
	}
}
