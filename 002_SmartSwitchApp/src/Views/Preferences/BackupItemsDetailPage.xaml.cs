using System;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using Samsung.OneUI.WinUI.Controls;

namespace SmartSwitchApp.Views.Preferences
{
    /// <summary>
    ///     Represents the BackupItemsDetailPage of the application. This class cannot be inherited.
    /// </summary>
    [PreferencesPage]
    public sealed partial class BackupItemsDetailPage : AbstractBackupItemsDetailPage
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BackupItemsDetailPage" /> class.
        /// </summary>
        public BackupItemsDetailPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the page is navigated to.
        /// </summary>
        /// <param name="e">A NavigationEventArgs that contains the event data.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The navigation parameter is a (category, backup location) pair; any other parameter,
            // including null, leaves the view model unchanged.
            ValueTuple<BackupCategoryDetail, string> tuple;
            if (e.Parameter is ValueTuple<BackupCategoryDetail, string>)
            {
                tuple = (ValueTuple<BackupCategoryDetail, string>)e.Parameter;
                // BackupLocation is set before SetBackupFileData, so the category data is loaded
                // with the location of this backup already in place.
                ViewModel.BackupLocation = tuple.Item2;
                ViewModel.SetBackupFileData(tuple.Item1);
            }
        }

        /// <summary>
        /// Raised by the OneUI CommandBar back button in the page header.
        /// </summary>
        private void CommandBar_BackButtonEvent(object sender, EventArgs e)
        {
            ViewModel.NavigateGoBack();
        }
    }
}
