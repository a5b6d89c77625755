/*
 * Code-behind for a device information page bound to DeviceInformationShellPageViewModel: loading
 * the page asks the view model to refresh the device information, and both the cancel and close
 * buttons send the user to BackupAndRestorePage through the same view model call.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Device;

namespace SmartSwitchApp.Views
{
    /// <summary>
    /// The abstract base fixes the view-model type that the sealed partial page gets through
    /// BindedPage.
    /// </summary>
    public abstract class AbstractDeviceInformationShellPage : BindedPage<DeviceInformationShellPageViewModel>
    {
        public bool IsTitleBarVisible { get; set; }
    }

    [DeviceInformationPage]
    public sealed partial class DeviceInformationShellPage : AbstractDeviceInformationShellPage
    {
        public DeviceInformationShellPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // 페이지 로드 시 정보 갱신
            this.ViewModel.UpdateDeviceInformation();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // 이전 화면(BackupAndRestorePage)으로 이동
            this.ViewModel.NavigateToPage(typeof(BackupAndRestorePage));
        }
        /// <summary>
        /// Does the same thing as CancelButton_Click.
        /// </summary>
        private void DeviceInfoCloseButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            // 이전 화면(BackupAndRestorePage)으로 이동
            this.ViewModel.NavigateToPage(typeof(BackupAndRestorePage));
        }
    }

}
