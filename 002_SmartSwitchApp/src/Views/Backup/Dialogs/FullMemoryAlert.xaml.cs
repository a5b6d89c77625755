/*
 * Full-memory alert page: it captures the constructing thread's dispatcher queue and passes it,
 * with the backup folder link, to its view model, which handles the folder-select button.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.ViewModels.Backup.Dialog;

namespace SmartSwitchApp.Views.Backup.Dialogs;

public sealed partial class FullMemoryAlert : Page
{
    private readonly DispatcherQueue _queue;

    public FullMemoryAlert(string backupFolderLocationLink)
    {
        InitializeComponent();
        // Construct this on a thread that has a dispatcher queue; GetForCurrentThread returns null
        // on other threads.
        _queue = DispatcherQueue.GetForCurrentThread();

        ViewModel = new FullMemoryAlertViewModel(_queue, backupFolderLocationLink);
    }

    private void SelectFolderButton_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.SelectFolder_Click();
    }

    public FullMemoryAlertViewModel ViewModel { get; set; }
}
