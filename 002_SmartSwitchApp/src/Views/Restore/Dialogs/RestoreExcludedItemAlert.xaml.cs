/*
 * Code-behind for a dialog page that keeps the caller's list of excluded item names.
 */
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Views.Restore.Dialogs;

public sealed partial class RestoreExcludedItemAlert : Page
{
    public RestoreExcludedItemAlert(ObservableCollection<string> listExcludedItem)
    {
        InitializeComponent();
        // The caller's collection is kept by reference, not copied.
        ListExcludedItem = listExcludedItem;
    }

    public ObservableCollection<string> ListExcludedItem { get; set; }
}
