/*
 * Once loaded, the information shell page passes its hosted frame to the view model, then asks it
 * to navigate to SSInformationPage with no parameter.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Device;

namespace SmartSwitchApp.Views {
    [SmartSwitchInformationPage]
    public sealed partial class SmartSwitchInformationShellPage : AbstractSmartSwitchInformationShellPage {
        public SmartSwitchInformationShellPage() {
            // Builds the XAML tree, creating FrameHostSmartSwitchInformation before Page_Loaded
            // uses it.
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e) {
            ViewModel.ChangeFrame(FrameHostSmartSwitchInformation);
            ViewModel.NavigateToPage(typeof(SSInformationPage), null);
        }
    }
}
