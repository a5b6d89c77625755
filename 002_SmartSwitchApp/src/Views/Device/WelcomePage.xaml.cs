/*
 * Welcome page code-behind: the abstract base fixes BindedPage to WelcomePageViewModel, and the
 * sealed page adds only its XAML initialization.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Device;

namespace SmartSwitchApp.Views.Device
{
    public abstract class AbstractWelcomePage : BindedPage<WelcomePageViewModel>
    {
        protected AbstractWelcomePage()
        {
        }
    }

    [global::SmartSwitchApp.Attributes.PageAttributes.DevicePage]
    public sealed partial class WelcomePage : AbstractWelcomePage
    {
        public WelcomePage()
        {
            InitializeComponent();
        }
    }
}
