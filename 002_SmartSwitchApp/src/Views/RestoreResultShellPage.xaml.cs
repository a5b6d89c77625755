/*
 * Code-behind for the restore result shell: when the page loads, it hands its frame to the view
 * model, fetches the restore result and selects the first visible menu item. That selection raises
 * SelectionChanged, which navigates the frame to the success page or the failed page. Resizing
 * keeps the menu column 312 pixels narrower than the page. Confirm sends the done signal and
 * returns to the backup-and-restore page.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views;

[RestoreResultPageAttribute]
public sealed partial class RestoreResultShellPage : AbstractRestoreResultShellPage {
	public RestoreResultShellPage() {
		InitializeComponent();
	}

	private void Page_Loaded(object sender, RoutedEventArgs e) {
		// Pins the column's first rendered width as its minimum, so later resizes cannot shrink it
		// below that.
		MenuColumn.MinWidth = MenuColumn.ActualWidth;
		ViewModel.ChangeFrame(FrameHostRestoreResult);
		ViewModel.GetRestoreResult();

		// Hidden items are skipped, so the frame opens on whichever result category is shown
		// first.
		foreach (var selections in RestoreResultListView.Items.OrEmptyIfNull()) {
			if (selections is FrameworkElement element && element.Visibility == Visibility.Visible) {
				RestoreResultListView.SelectedItem = selections;
				break;
			}
		}
	}

	private void Page_SizeChanged(object sender, SizeChangedEventArgs e) {
		// For a 1000-wide page this gives 688, and the max width becomes 689; the width itself
		// changes only when the column has reached the page width.
		var calculateWidth = e.NewSize.Width - 312d;
		if (MenuColumn.Width.Value >= e.NewSize.Width) {
			MenuColumn.Width = new GridLength(calculateWidth);
		}
		MenuColumn.MaxWidth = calculateWidth + 1;
	}

	private void RestoreResultListView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
		if (RestoreResultListView.SelectedItem as FrameworkElement == SuccessedListViewItem) {
			ViewModel.NavigateToPage(typeof(Views.Restore.Result.RestoreSuccessPage));
		} else {
			ViewModel.NavigateToPage(typeof(Views.Restore.Result.RestoreFailedPage));
		}
	}

	private void ConfirmButton_Click(object sender, RoutedEventArgs e) {
		ViewModel.SendBnRDone();
		ViewModel.NavigateToPage(typeof(Device.BackupAndRestorePage));
	}
}

