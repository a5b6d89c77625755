/*
 * Code-behind for the preferences shell, which sizes the menu column and turns menu selections
 * into page types read from item tags. On load it hands its frame to the view model before the
 * first navigation, so later navigations have a frame to target. The OK and Cancel buttons pass
 * straight to the view model.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Preferences;
using System;

namespace SmartSwitchApp.Views
{
    [PreferencesPage]
    public sealed partial class PreferencesShellPage : AbstractPreferencesShellPage
    {
        public PreferencesShellPage()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var buffer = 24;
            // Keeps the menu column from shrinking below its laid-out width plus 24 when the page
            // is resized.
            MenuColumn.MinWidth = MenuColumn.ActualWidth + buffer;

            // Initialize frame
            this.ViewModel.ChangeFrame(FrameHostPreferences);

            // Direct to the first page
            this.ViewModel.NavigateToPage(typeof(SmartSwitchApp.Views.Preferences.BackupFilePage));
        }
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = sender as ListView;
            var selectedIndex = listView?.SelectedItem as ListViewItem;
            if (selectedIndex != null)
            {
                var tag = (string)selectedIndex.Tag;
                if (string.IsNullOrEmpty(tag)) return;
                // The tag holds a type name, and Type.GetType resolves it, so the name needs
                // assembly qualification unless the type is in this assembly.
                var destType = Type.GetType(tag);
                this.ViewModel.NavigateToPage(destType);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Cancel();
        }

        private async void OKButton_Click(object sender, RoutedEventArgs e)
        {
            await this.ViewModel.ShowPopupForOKButtonClick(this.XamlRoot);
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var minRatio = 0.8;
            // The menu is capped at 80% of the page width plus one. For example, a 500-wide page
            // gets a maximum of 401, and a column 500 or wider is first cut to 400.
            if (MenuColumn.Width.Value >= e.NewSize.Width)
            {
                var width = new GridLength(e.NewSize.Width * minRatio);
                MenuColumn.Width = width;
            }
            MenuColumn.MaxWidth = (e.NewSize.Width * minRatio) + 1;
        }
    }
}
