/*
 * Empty view model for the connection-failed page, adding nothing to ScopedViewModel.
 */
using SmartSwitchApp.Models;

namespace SmartSwitchApp.ViewModels.Device
{
    public class ConnectingFailedPageViewModel : ScopedViewModel
    {
        #region Constructor

        public ConnectingFailedPageViewModel()
        {
        }

        #endregion
    }
}
