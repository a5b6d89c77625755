/*
 * Declares the typed base page that binds the manual download page to its view model.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device
{
    public abstract class AbstractManualDownloadSmartSwitchApkPage : BindedPage<ManualDownloadSmartSwitchApkPageViewModel>;
}
