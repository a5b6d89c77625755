/*
 * Code-behind for the documents-and-files restore page that forwards each UI event to the view
 * model: navigation fills the content, checkbox clicks change the selection and then refresh the
 * count and size label, folder radio buttons switch the shown folder, and unloading notifies the
 * view model.
 */
using System;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;

[RestorePage]
public sealed partial class RestoreDocumentsAndFilesPage : AbstractRestoreDocumentsAndFilesPage
{
	public RestoreDocumentsAndFilesPage()
	{
		InitializeComponent();
	}

	protected override void OnNavigatedTo(NavigationEventArgs e)
	{
		// The navigation parameter is handed over unchanged.
		ViewModel.FillContent(e.Parameter);
	}

	private void CommandBar_BackButtonEvent(object sender, EventArgs e)
	{
		ViewModel.NavigateGoBack();
	}

	private void SelecteAllCheckBox_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
	{
		ViewModel.SelectAll();
		// Runs after the selection change so the label shows the new totals.
		ViewModel.UpdateCountSizeLabel();
	}

    private void DocFilesItemCheckBox_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
	{
        // Recounts selected files in the current folder before the label totals are refreshed.
        ViewModel.SelectedMultimediaFolder.RefreshQuantityFilesSelected();
        ViewModel.UpdateCountSizeLabel();
    }

    private void FolderItemRadioButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
	{
		// Reassigns only when a different folder was clicked.
		if (sender is Microsoft.UI.Xaml.FrameworkElement element && 
			element.DataContext is SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder &&
			ViewModel.SelectedMultimediaFolder != folder)
		{
			ViewModel.SelectedMultimediaFolder = folder;
		}
	}

	private void FolderItemCheckBox_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
	{
		if (sender is CheckBox checkBox &&
			checkBox.DataContext is SmartSwitchApp.Core.Models.Multimedia.MultimediaFolder folder)
		{
            // An indeterminate (null) checkbox state counts as unchecked.
            ViewModel.FolderSelectedStatus(folder, checkBox.IsChecked.GetValueOrDefault());
            ViewModel.UpdateCountSizeLabel();
        }
	}

	private void Page_Unloaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
	{
		ViewModel.OnPageUnloaded();
	}
}
