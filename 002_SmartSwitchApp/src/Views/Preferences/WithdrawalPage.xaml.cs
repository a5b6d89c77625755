/*
 * WithdrawalPage derives from BindedPage through a non-generic base bound to
 * WithdrawalPageViewModel, and asks that view model to load setting data.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Preferences;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views.Preferences;

public abstract class AbstractWithdrawalPage : BindedPage<WithdrawalPageViewModel> {}

[PreferencesPage]
public sealed partial class WithdrawalPage : AbstractWithdrawalPage
{
    public WithdrawalPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // This runs on every navigation to the page, so the data is reloaded on each arrival, not
        // once at construction.
        ViewModel.LoadSettingData();
    }
}
