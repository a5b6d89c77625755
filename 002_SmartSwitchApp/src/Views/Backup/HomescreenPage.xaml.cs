/*
 * Marked as a backup page, it builds its XAML tree in the constructor, then has the view model
 * load category data in Page_Loaded.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.ViewModels.Backup;
using WinRT;

namespace SmartSwitchApp.Views.Backup;

[BackupPage]
public sealed partial class HomescreenPage
{
    public HomescreenPage()
    {
        this.InitializeComponent();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.LoadCategoryData();
    }
}
