/*
 * Loads the view model's setting data each time the page is navigated to and saves it when the
 * page unloads, bracketing the page's visible lifetime.
 */
using SmartSwitchApp.Attributes.PageAttributes;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
namespace SmartSwitchApp.Views.Preferences
{
    [PreferencesPage]
    public sealed partial class SoftwareUpdatePage : AbstractSoftwareUpdatePage
    {
        public SoftwareUpdatePage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            ViewModel.LoadSettingData();
        }

        private void SoftwareUpdatePage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Saving waits until the page unloads rather than happening on each edit.
            ViewModel.SaveSettingData();
        }
    }
}
