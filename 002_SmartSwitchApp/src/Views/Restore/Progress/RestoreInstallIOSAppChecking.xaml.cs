/*
 * Code-behind for a plain page that only loads its XAML layout and has no logic of its own.
 */
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Restore.Progress
{
    public sealed partial class RestoreInstallIOSAppChecking : Page
    {
        public RestoreInstallIOSAppChecking()
        {
            this.InitializeComponent();
        }
    }
}
