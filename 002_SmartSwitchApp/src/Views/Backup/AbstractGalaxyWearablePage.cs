/*
 * Abstract page base typed to GalaxyWearablePageViewModel, adding nothing beyond a protected
 * constructor.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup
{
    public abstract class AbstractGalaxyWearablePage : BindedPage<GalaxyWearablePageViewModel>
    {
        /// <summary>
        /// Being protected, only subclasses can call it.
        /// </summary>
        protected AbstractGalaxyWearablePage() 
        {
        }
    }
}
