/*
 * Gives the restore progress shell page a base class bound to RestoreProgressShellPageViewModel
 * through BindedPage's type argument.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;

namespace SmartSwitchApp.Views
{
    public class AbstractRestoreProgressShellPage : BindedPage<RestoreProgressShellPageViewModel>
    {
        public AbstractRestoreProgressShellPage()
        {
        }
    }
}
