/*
 * Shows a notice page whose data comes from a view model built from the given notice path, and
 * closes the page's web view when the page unloads.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using SmartSwitchApp.ViewModels.Device.Dialogs;
using Windows.Foundation;

namespace SmartSwitchApp.Views.Device.Dialogs
{
    public sealed partial class NoticeDialog : Page
    {
        public NoticeDialog(string noticePath)
        {
            InitializeComponent();
            DataContext = new NoticeDialogViewModel(noticePath);            
            // ViewModel is taken from DataContext with an as cast, so both refer to the same view
            // model instance.
            ViewModel = DataContext as NoticeDialogViewModel;
        }

        private void Page_Unloader(object sender, RoutedEventArgs e)
        {
            // The null-conditional call skips Close when NoticeWebView is null.
            NoticeWebView?.Close();
        }

        public NoticeDialogViewModel ViewModel { get; private set; }
    }
}
