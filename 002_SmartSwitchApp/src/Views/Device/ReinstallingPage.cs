/*
 * When the page loads, it clears the view model's IsIndeterminate flag and then awaits the view
 * model's local driver install.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device;

public abstract class AbstractReinstallingPage : BindedPage<ReinstallingPageViewModel>;

[USBDriverPage]
public sealed partial class ReinstallingPage : AbstractReinstallingPage
{
    public ReinstallingPage() => InitializeComponent();

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.IsIndeterminate = false;
        // The flag is set before this await, so it already holds while the install runs.
        await ViewModel.InstallLocalDriver();
    }
}
