/*
 * Manual APK download page whose code-behind only loads its XAML. It reaches its view model
 * through the abstract base tied to ManualDownloadSmartSwitchApkPageViewModel.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;


namespace SmartSwitchApp.Views.Device
{
    [DevicePage]
    public sealed partial class ManualDownloadSmartSwitchApkPage : AbstractManualDownloadSmartSwitchApkPage
    {
        public ManualDownloadSmartSwitchApkPage()
        {
            InitializeComponent();
        }
    }
}
