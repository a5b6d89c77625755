using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;
using SmartSwitchApp.Views.Backup;
using SmartSwitchApp.Views.Restore;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace SmartSwitchApp.Views.Device;

/// <summary>
/// page for installing usb driver.
/// 설치전 설치에 대한 경고문을 보여준다.
/// </summary>
[USBDriverPage]
public sealed partial class ReinstallPage : AbstractReinstallPage
{
    public ReinstallPage()
    {
        this.InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // Install stays enabled only when the device reports ErrorDriverNotFound; every other
        // status disables it, and the XAML binding follows this flag.
        if (this.ViewModel.GetDeviceStatus() == DeviceEvent.ErrorDriverNotFound)
        {
            this.ViewModel.IsEnableInstall = true;
        }
        else
        {
            this.ViewModel.IsEnableInstall = false;
        }
        // Navigation is blocked while this warning is shown; both buttons lift the block before
        // they navigate.
        this.ViewModel.SetBlockNavigation(true);
    }

    /// <summary>
    /// if user click this button, install the usb driver.
    /// 설치 버튼을 클릭하면 USB 드라이버를 설치한다.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InstallButton_Click(object sender, RoutedEventArgs e)
    {
        // The block must be lifted first, otherwise the move to ReinstallingPage would itself be
        // blocked.
        this.ViewModel.SetBlockNavigation(false);
        this.ViewModel.NavigateToPage(typeof(ReinstallingPage));
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        this.ViewModel.SetBlockNavigation(false);
        // The status is read again on cancel, since it may have changed while the page was open.
        if (this.ViewModel.GetDeviceStatus() == DeviceEvent.AllReady)
        {
            this.ViewModel.NavigateToPage(typeof(BackupAndRestorePage));
        }
        else
        {
            this.ViewModel.NavigateToPage(typeof(WelcomePage));
        }
    }
}
