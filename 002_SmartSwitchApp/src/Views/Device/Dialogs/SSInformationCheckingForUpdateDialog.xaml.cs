/*
 * Code-behind for a XAML page whose only work is loading its markup.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Device.Dialogs
{
    public sealed partial class SSInformationCheckingForUpdateDialog : Page
    {
        public SSInformationCheckingForUpdateDialog()
        {
            this.InitializeComponent();
        }
    }
}
