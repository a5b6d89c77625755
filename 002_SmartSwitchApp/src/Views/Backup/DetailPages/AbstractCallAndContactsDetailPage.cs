/*
 * Abstract base for the calls-and-contacts detail pages that fixes the BindedPage view model type
 * to CallAndContactsDetailPageViewModel and adds no members of its own.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;

namespace SmartSwitchApp.Views.Backup.DetailPages
{
    /// <summary>Responsible for DetailPage of calls and contacts data.</summary>
    public abstract class AbstractCallAndContactsDetailPage : BindedPage<CallAndContactsDetailPageViewModel>
    {
        /// <summary>
        /// Protected and empty, so only derived pages can construct it.
        /// </summary>
        protected AbstractCallAndContactsDetailPage()
        {
        }
    }
}
