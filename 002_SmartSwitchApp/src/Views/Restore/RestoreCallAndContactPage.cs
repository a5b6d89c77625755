namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// The callog content page.
    /// </summary>
    [Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreCallAndContactPage : AbstractRestoreCallAndContactPage
    {
        #region (public) RestoreCallAndContactPage()

        /// <summary>
        /// Initialize a instance for <see cref="RestoreCallAndContactPage" />.
        /// </summary>
        public RestoreCallAndContactPage() => InitializeComponent();

        #endregion

        #region (protected override) void OnNavigatedTo(NavigationEventArgs e)

        /// <summary>
        /// Called when navigate to this page.
        /// </summary>
        /// <param name="e">Event data of navigation</param>
        protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e) => this.ViewModel.FillContent(e.Parameter);

        #endregion

        #region (private void) Page_Loaded(object, RoutedEventArgs)

        /// <summary>
        /// This method will be called when the page is loaded.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event Data.</param>
        private void Page_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) => this.ViewModel.SetXamlRoot(this.XamlRoot);

        #endregion

        // Samsung.OneUI.WinUI.Controls.CommandBar
        #region (private void) CommandBar_BackButtonEvent(object, EventArgs)

        /// <summary>
        /// Called when back button is pressed on command bar.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event Data.</param>
        private void CommandBar_BackButtonEvent(object sender, System.EventArgs e) => this.ViewModel.NavigateGoBack();

        #endregion

        #region (private void) SelectedItems_Tapped(object, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs)

        /// <summary>
        /// Called when <see cref="Microsoft.UI.Xaml.Controls.Grid" /> is clicked or tapped.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event data.</param>
        private void SelectedItems_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // Rows are only toggled when the data comes from the other phone platform. The account
            // list shown for Samsung data shares this template, but it is read-only. The pattern
            // match also skips taps whose sender is not a Grid bound to a ContactAccount.
            if (this.ViewModel.IsAppleData
                && (sender as Microsoft.UI.Xaml.Controls.Grid)?.DataContext is Core.Models.ContactAccount contact)
            {
                // The CheckBox binds Selected one way, so this handler is the only path by which a
                // tap changes the selection. Unsupported rows never get here, because the template
                // turns off hit testing when IsSupported is false.
                contact.Selected = !contact.Selected;
                // This must run after Selected is flipped, so that the view model recalculates
                // from the new state.
                this.ViewModel.ItemChanged();
            }
        }

        #endregion

        #region (private void) SaveContactButton_Click(object, RoutedEventArgs)

        /// <summary>
        /// Called when the Save Contact button is clicked.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event data.</param>
        private void SaveContactButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) => System.Threading.Tasks.Task.Run((System.Action)(() => this.ViewModel.SaveToCSVFile()));

        #endregion
    }
}
