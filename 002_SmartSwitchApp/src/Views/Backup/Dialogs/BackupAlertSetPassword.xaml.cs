/*
 * A set-password alert page whose message text comes from the caller and is kept in AlertContent.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

namespace SmartSwitchApp.Views.Backup.Dialogs;

public sealed partial class BackupAlertSetPassword : Page
{
    public string AlertContent { get; set; }
    public BackupAlertSetPassword(string content)
    {
        InitializeComponent();
        AlertContent = content;
    }
}
