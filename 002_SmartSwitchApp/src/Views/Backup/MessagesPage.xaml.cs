/*
 * Drives the backup messages page. When the page loads, it asks its view model to load category
 * data. Tapping a message row clears the view model's message selection and then marks the tapped
 * message as selected.
 */
namespace SmartSwitchApp.Views.Backup
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Navigation;
    using SmartSwitchApp.ViewModels.Backup;
    using SmartSwitchApp.Core.Models;

    /// <summary>
    /// MessagesPage
    /// </summary>
    [SmartSwitchApp.Attributes.PageAttributes.BackupPage]
    public sealed partial class MessagesPage : SmartSwitchApp.Views.Backup.AbstractMessagesPage
    {
        public MessagesPage()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.LoadCategoryData();
        }

        private void Messages_Tapped(object sender, TappedRoutedEventArgs e)
        {
            var pressed = ((StackPanel)sender).DataContext as Message;
            // The row's DataContext is read with an "as" cast, so a row bound to anything other
            // than a Message gives null and the tap is ignored.
            if (pressed != null)
            {
                ViewModel.ClearMessagesSelected();
                pressed.Selected = true;
            }
        }
    }
}
