using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.DependencyInjection;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;
using SmartSwitchApp.Views.Backup.Dialogs;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractMessagesPage : BindedPage<MessagesPageViewModel>;

[BackupPage]
public sealed partial class MessagesPage : AbstractMessagesPage
{
    public MessagesPage()
    {
        InitializeComponent();
    }
    
    // In this case override instead of making an event because otherwise
    // there is the additional overhead of going through Windows -> C# -> C# -> Windows -> C#
    // The latter -> C# is of most concern because that is the more resource intensive one.
    public override void OnPageShowing()
    {
        AutoOpenBasedOnBackupOptions();
    }

    /// <summary>
    /// Checks run in a fixed priority order and stop at the first match, so only one category
    /// opens. Apps needs both Apps and IncludeAppList. If no option matches, nothing is switched.
    /// </summary>
    private void AutoOpenBasedOnBackupOptions()
    {
        if (ViewModel.Options.Apps && ViewModel.Options.IncludeAppList)
        {
            ViewModel.SwitchToAppsCommand.Execute(null);
            return;
        }
        
        if (ViewModel.Options.CallLog)
        {
            ViewModel.SwitchToCallLogCommand.Execute(null);
            return;
        }

        if (ViewModel.Options.Wifi)
        {
            ViewModel.SwitchToWifiCommand.Execute(null);
            return;
        }
        
        if (ViewModel.Options.Vpn)
        {
            ViewModel.SwitchToVpnCommand.Execute(null);
            return;
        }
    }

    /// <summary>
    /// async void because it is an event handler; an exception after the await cannot be caught by
    /// the caller.
    /// </summary>
    private async void DefaultPermissionsButton_OnClick(object sender, RoutedEventArgs e)
    {
        // The dialog needs the page's XamlRoot to know which window to show in.
        var dialog = new DefaultPermissionsDialog
        {
            XamlRoot = XamlRoot
        };

        await dialog.ShowAsync();
    }
}
