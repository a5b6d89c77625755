#pragma warning disable 1591

namespace SmartSwitchApp.Views.Restore
{
    /// <summary>
    /// RestoreMessagePage.
    /// </summary>
    [global::SmartSwitchApp.Attributes.PageAttributes.RestorePage]
    public sealed partial class RestoreMessagePage : global::SmartSwitchApp.Views.Restore.AbstractRestoreMessagetPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RestoreMessagePage()
        {
            this.InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Override page navigation handler
        /// </summary>
        /// <param name="e">navigation event arguments</param>
        protected override void OnNavigatedTo(global::Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            this.ViewModel.FillContent(e.Parameter);
        }

        #endregion

        #region Click events

        /// <summary>
        /// Back button click event
        /// </summary>
        /// <param name="sender">back button</param>
        /// <param name="e">back button event arguments</param>
        private void CommandBar_BackButtonEvent(object sender, global::System.EventArgs e)
        {
            this.ViewModel.NavigateGoBack();
        }

        /// <summary>
        /// Listview item when selected.
        /// </summary>
        /// <param name="sender">listview</param>
        /// <param name="e">event arguments</param>
        private void SelectedItems_Tapped(object sender, global::Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            if((sender as global::Microsoft.UI.Xaml.Controls.StackPanel).DataContext is SmartSwitchApp.Core.Models.Message message)
            {
                this.ViewModel.ClearItemSelected();
                message.Selected = true;
                this.ViewModel.UpdatePeriodTimeSelected(message.PeriodItem.CalcTime);
                this.ViewModel.ItemChanged();
            }
        }

        #endregion
    }
}

#pragma warning restore 1591
