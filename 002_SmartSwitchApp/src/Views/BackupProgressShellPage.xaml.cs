/*
 * Shell page that hosts backup progress pages in its inner frame and forwards a page Type passed
 * as navigation parameter to its view model.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels;
using SmartSwitchApp.Views.Backup.Progress;
using System;

namespace SmartSwitchApp.Views;

public class AbstractBackupProgressShellPage : BindedPage<BackupProgressShellPageViewModel>
{
}

[BackupProgressPage]
public sealed partial class BackupProgressShellPage : AbstractBackupProgressShellPage
{
    public BackupProgressShellPage()
    {
        this.InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // The view model needs this frame before NavigateToPage is called below.
        this.ViewModel.ChangeFrame(this.FrameHostBackupProgress);
        Type? navigationType = e.Parameter as Type;
        if (navigationType is not null)
        {
            // SourcePageType is this shell's own type, so a parameter naming the shell becomes
            // BackupInProgressPage instead of nesting the shell in itself.
            if (e.SourcePageType == navigationType)
            {
                navigationType = typeof(BackupInProgressPage);
            }
            this.ViewModel.NavigateToPage(navigationType, null);
        }
    }
}
public class AbstractBackupResultShellPage : BindedPage<BackupResultShellPageViewModel>
{
}
