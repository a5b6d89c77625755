/*
 * Code-behind for a device page that only loads its XAML; the page's view model type is fixed by
 * the bound page base it derives from.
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
    public sealed partial class ManualUpdateSmartSwitchApkPage : AbstractManualUpdateSmartSwitchApkPage
    {
        public ManualUpdateSmartSwitchApkPage()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Non-generic base that lets the XAML partial class derive from BindedPage with its view model
    /// type set.
    /// </summary>
    public abstract class AbstractManualUpdateSmartSwitchApkPage : BindedPage<ManualUpdateSmartSwitchApkPageViewModel>;
}
