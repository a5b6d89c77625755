/*
 * Code-behind for a dialog page that only builds its XAML content.
 */
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Restore.Dialogs;

public sealed partial class RestoreAlertPasswordChecking : Page
{
    public RestoreAlertPasswordChecking()
    {
        InitializeComponent();
    }
}
