/*
 * Code-behind for the restore-from-file page, passing its UI events to RestoreByFilePageViewModel.
 * Once loaded, the page gives the view model its XamlRoot. Each navigation to the page resets the
 * view model's UI, using a flag read from the navigation parameter.
 */
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Restore;
using SmartSwitchApp.Views.Restore.Dialogs;
using System.Threading.Tasks;
using Windows.UI;
using Windows.UI.Text;

namespace SmartSwitchApp.Views.Restore
{
    public abstract class AbstractRestoreByFilePage : Utils.BindedPage<RestoreByFilePageViewModel> { }

    [RestorePage]
    public sealed partial class RestoreByFilePage : AbstractRestoreByFilePage
    {
        public RestoreByFilePage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // XamlRoot is set only once the page is in a live visual tree, so it is passed on
            // Loaded rather than in the constructor.
            ViewModel.SetXamlRoot(this.XamlRoot);
        }

        protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            var hasFileJustSelected = false;

            // Only a boxed true sets the flag, while a null, false or non-bool parameter resets as
            // if no file was just chosen.
            if (e.Parameter is bool unboxed && unboxed)
            {
                hasFileJustSelected = true;
            }

            ViewModel.ResetUI(hasFileJustSelected);
        }

        private void Hyperlink_Click(Hyperlink sender, HyperlinkClickEventArgs args)
        {
            ViewModel.ChangeBackupFolderLocationLink();
        }

        private void SaveCSVButton_Click(object sender, RoutedEventArgs e)
        {
            // The save runs on the thread pool and is not awaited, so the click returns at once.
            Task.Run(() =>
            {
                ViewModel.SaveToCSVFile();
            });
        }

        private void TextBlock_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
            // Underline the hyperlink and make the font color primary color when the pointer is hovering over it.

            // Get the primary color.
            if (App.Current.Resources.TryGetValue("Blue4_Normal", out var resource))
            {
                // A missing key or a resource that is not a Color leaves the link's look
                // unchanged.
                if (resource is Color primaryColor)
                {
                    FindFileHyperLinkButton.Foreground = new SolidColorBrush(primaryColor);
                    FindFileHyperLinkButton.TextDecorations = TextDecorations.Underline;
                }
            }
        }
    }
}
