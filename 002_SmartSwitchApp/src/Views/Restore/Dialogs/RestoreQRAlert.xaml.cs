/*
 * Code-behind for a restore QR alert page that creates its own view model and hands it the popup
 * type from the constructor.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.ViewModels.Device.Dialogs;
using SmartSwitchApp.ViewModels.Restore.Dialogs;

namespace SmartSwitchApp.Views.Restore.Dialogs;

public sealed partial class RestoreQRAlert : Page
{

    public RestoreQRAlert(AlertPopupType type)
    {
        this.InitializeComponent();
        // Must come before SetTypePopup, which is called on this new instance.
        this.ViewModel = new();
        this.ViewModel.SetTypePopup(type);
    }

    public RestoreQRAlertViewModel ViewModel { get; set; }
}
