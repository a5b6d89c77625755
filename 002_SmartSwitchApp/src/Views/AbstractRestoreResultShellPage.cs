/*
 * Gives the restore result shell page a base class bound to RestoreResultShellPageViewModel
 * through BindedPage's type argument.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;

namespace SmartSwitchApp.Views
{
    public class AbstractRestoreResultShellPage : BindedPage<RestoreResultShellPageViewModel>
    {
        public AbstractRestoreResultShellPage()
        {
        }
    }
}
