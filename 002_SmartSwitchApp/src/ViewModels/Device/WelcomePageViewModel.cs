/*
 * View model for the welcome page with no members of its own; any behavior comes from
 * ScopedViewModel.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Device
{
    public class WelcomePageViewModel : ScopedViewModel
    {

        public WelcomePageViewModel() : base()
        {

        }
    }
}
