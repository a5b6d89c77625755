/*
 * Gives LoadingPage a non-generic base that binds it to LoadingPageViewModel, and tags the page
 * with the BackupPage attribute.
 */
using Microsoft.UI.Xaml;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractLoadingPage : BindedPage<LoadingPageViewModel>;

[BackupPage]
public sealed partial class LoadingPage : AbstractLoadingPage
{
    public LoadingPage()
    {
        InitializeComponent();
    }
}
