/*
 * Code-behind for the restore shell page, which offers a list of backup folders beside a frame
 * that hosts the restore pages. On load it gives the view model the XamlRoot and the list view,
 * hands over the frame and loads the backup list. Picking a backup clears IsOneFile and shows that
 * backup's content page in the frame. The start button then either builds a request from the
 * single-file or CSV page in the frame, or passes the selected backup item. Resizing caps the menu
 * column at 80% of the page width.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Views.Device;
using WinUIEx;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Views.Restore;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views;

[RestorePage]
public sealed partial class RestoreShellPage : AbstractRestoreShellPage
{

    public RestoreShellPage()
    {
        InitializeComponent();
    }
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetXamlRoot(XamlRoot);
        ViewModel.backupDataListView = listBackupData;
        var minWidth = 24;
        // The minimum is the first rendered width plus 24 pixels of slack.
        MenuColumn.MinWidth = MenuColumn.ActualWidth + minWidth;
        ViewModel.ChangeFrame(FrameHostRestore);

        ViewModel.LoadBackupDataList();

    }

    private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        var menuRatio = 0.8;
        if (MenuColumn.Width.Value >= e.NewSize.Width)
        {
            // For a 1000-wide page the column drops to 800 only if it had grown to 1000 or more;
            // the max width becomes 801 in every case.
            GridLength gridLength = new GridLength((e.NewSize.Width * menuRatio));
            MenuColumn.Width = gridLength;

        }

        MenuColumn.MaxWidth = (e.NewSize.Width * menuRatio) + 1;

    }

    private async void StartRestoreButton_Click(object _, RoutedEventArgs _1)
    {
        // In one-file mode the request comes from whichever page the frame hosts now, not from the
        // list selection.
        if (ViewModel.IsOneFile)
        {
            // Both branches add two entries in the same order, the item first and then a CSV
            // mapping list, so RestoreStart receives the same shape either way.
            List<Object> arrData = new List<Object>();
            if (ViewModel.IsRestoreCSV)
            {
                var content = FrameHostRestore.Content as RestoreByCSVFilePage;
                var restoreByCSVFilePageViewModel = content?.DataContext as RestoreByCSVFilePageViewModel;
                // This returns without restoring if the frame holds another page, the view model
                // is missing, or no path was chosen.
                if (restoreByCSVFilePageViewModel?.FilePath is not string file || file == "") return;
                ManualRestoreItem data = new()
                {
                    Path = System.IO.Path.GetDirectoryName(file),
                    Name = System.IO.Path.GetFileName(file),
                    SavedTime = System.IO.File.GetLastWriteTime(file).ToString(),
                    ItemType = BnRTypes.ItemType.I_CSV
                };
                arrData.Add(data);
                var csvMap = restoreByCSVFilePageViewModel.GetCSVMapSetting();
                arrData.Add(csvMap);

            }
            else
            {
                var content = FrameHostRestore.Content as RestoreByFilePage;
                var restoreByFilePageViewModel = content?.DataContext as RestoreByFilePageViewModel;
                if (restoreByFilePageViewModel?.FileSelected is not ManualRestoreItem manualRestoreItem) return;
                arrData.Add(manualRestoreItem);
                // A plain file restore has no column mapping, so it gets an empty list.
                arrData.Add(new List<CSVMappingSetting>());

            }
            await ViewModel.RestoreStart(arrData);

        }
        else
        {
            // This is null when nothing is selected, and it is passed on unchanged.
            BackupDataItem? backupData = listBackupData.SelectedItem as BackupDataItem;
            await ViewModel.RestoreStart(backupData);
        }


    }

    private void CancelRestoreButton_Click(object _, RoutedEventArgs _1)
    {
        ViewModel.NavigateToPage(typeof(BackupAndRestorePage));
    }

    private void ManuallySelectFileButton_Click(object _, RoutedEventArgs _1)
    {
        ViewModel.ManuallySelectFile();
    }

    private void AddBackupDataButton_Click(object _, RoutedEventArgs _1)
    {
        ViewModel.AddBackupData();

    }

    private void BackupDataListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var listView = sender as ListView;

        BackupDataItem? clickedItem = listView.SelectedItem as BackupDataItem;
        if (clickedItem != null)
        {
            // The flag is set only for a folder other than the one restored last.
            clickedItem.IsResetState = clickedItem.Path != ViewModel.LastRestoreFolder;
            ViewModel.IsOneFile = false;
            ViewModel.NavigateToPage(typeof(RestoreContentPage), clickedItem);
        }
    }

    private void Grid_DataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
    {
        if (args.NewValue is BackupDataItem item)
        {
            if (listBackupData.ContainerFromItem(item) is ListViewItem container)
            {
                // Removed items stay in the list but ignore pointer input; if no container has
                // been created yet, nothing changes.
                container.IsHitTestVisible = !item.IsRemoved;
            }
        }
    }

}
