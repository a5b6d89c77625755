/*
 * Empty view model for the connecting-device page, adding nothing to ScopedViewModel.
 */
using SmartSwitchApp.Models;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ConnectingDevicePageViewModel : ScopedViewModel
    {
        #region Constructor

        public ConnectingDevicePageViewModel()
        {
        }

        #endregion
    }
}
