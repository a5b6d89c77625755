using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Windowing;
using System;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Services;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Attributes.PageAttributes;
using Samsung.OneUI.WinUI.Controls;
using Windows.Foundation;

namespace SmartSwitchApp.Views;

[BackupPage]
public sealed partial class BackupShellPage
{
    public BackupShellPage() => this.InitializeComponent();

    /// <summary>
    /// Fires when the page is finaly loaded in the WinUI Visual Tree.
    /// </summary>
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetXamlRoot(XamlRoot);
        const short totalMenuColumnMargin = 24;
        // Fix the current menu width plus its 12 px side margins (24 in total) as the minimum, so
        // resizing never narrows the column below its first layout.
        MenuColumn.MinWidth = MenuColumn.ActualWidth + totalMenuColumnMargin;
        ViewModel.ChangeFrame(FrameHostBackup);
        ViewModel.LoadCategories();
    }

    private async void StartBackupButton_Click(object sender, RoutedEventArgs e) => await ViewModel.CheckToBackupStart();

    /// <summary>
    /// Fires when the "CancelButton" button is pressed and makes the page navigate back to the "BackupAndRestore" Page.
    /// </summary>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.RevertState();
        ViewModel.NavigateToPage(typeof(Device.BackupAndRestorePage));
    }

    /// <summary>
    /// Fires when the "SelectAllCheckBox" checkbox is Checked/Unchecked -> Calls a function in the View Model that Checks/Unchecks every checkbox of the page.
    /// </summary>
    private void SelectAllCheckBox_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Samsung.OneUI.WinUI.Controls.CheckBox checkBox) return;
        // An indeterminate (null) state is treated as unchecked.
        ViewModel.SelectAllCheckbox(checkBox.IsChecked ?? false);
    }

    /// <summary>
    /// Fires when a item checkbox in the ListView is Checked/Unchecked -> Calls a function in the View Model that updates the value of "IsSelectAllChecked".
    /// </summary>
    private void SelectMenuItemCheckBox_Click(object sender, RoutedEventArgs e)
    {
        // Recount first, then update state for the clicked category, whose Selected value the
        // two-way binding has already written.
        ViewModel.RefreshCheckedItemsQuantity();

        if (sender is FrameworkElement element &&
            element.DataContext is Category category)
            ViewModel.UpdateViewModelState(category);
    }

    /// <summary>
    /// Fires when the page Size is Changed -> Responsible for ajusting the width of the Menu Column and MenuColumn Max Width.
    /// </summary>
    private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        const double menuColumnMaxWidthPercentage = 0.80;
        // If the column is as wide as the page or wider, shrink it to 80% of the new width; e.g. a
        // 1000 px page gives a 800 px column.
        if (MenuColumn.Width.Value >= e.NewSize.Width) MenuColumn.Width = new GridLength(e.NewSize.Width * menuColumnMaxWidthPercentage);
        // The extra pixel keeps the cap just above the shrunk width set above, so that width
        // always fits within MaxWidth.
        MenuColumn.MaxWidth = e.NewSize.Width * menuColumnMaxWidthPercentage + 1;
    }

    /// <summary>
    /// Fires when the "AlertExcludeItemHyperlinkButton" hyperlink button is pressed and the "Exclude Itens" alert is showing -> Takes the user to the "personal" menu.
    /// </summary>
    private void AlertExcludeItemHyperlinkButton_Click(object sender, RoutedEventArgs e) => ViewModel.ShowAlertExcludeItem();

    private void StackPanel_DataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
    {
        // A category whose items list is empty gets a container that ignores input, so it can be
        // neither opened nor ticked; a null items list is left clickable.
        if (sender.DataContext is Category category)
            if (category.items?.Count == 0)
            {
                // The item can sit in either list, so the external list is searched when the
                // internal one has no container for it.
                var container = InternalListView.ContainerFromItem(category) as FrameworkElement ??
                                ExternalListView.ContainerFromItem(category) as FrameworkElement;
                if (container != null)
                    container.IsHitTestVisible = false;
            }
    }

    private void InternalListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ListView listView1)
            if (listView1.SelectedItem is Category category)
            {
                // Only one list may hold a selection; clearing the other list keeps a single
                // category as the detail view's source.
                ExternalListView.SelectedIndex = -1;
                ViewModel.NavigateToPage(category, StorageTypes.Internal);
            }
    }

    private void ExternalListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ListView listView)
            if (listView.SelectedItem is Category category)
            {
                // Clears the internal list for the same reason, so exactly one list shows a
                // selected category.
                InternalListView.SelectedIndex = -1;
                ViewModel.NavigateToPage(category, StorageTypes.External);
            }
    }
}
