/*
 * Detail page for a restore result that passes its navigation parameter, its XamlRoot and its
 * button actions on to the view model.
 */
using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.ViewModels.Restore.Result;

using System.Threading.Tasks;

namespace SmartSwitchApp.Views.Restore.Result;

[SmartSwitchApp.Attributes.PageAttributes.RestoreResultPage]
public sealed partial class CategoryResultDetailPage : AbstractCategoryResultDetailPage {
    public CategoryResultDetailPage() {
        this.InitializeComponent();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e) {
        ViewModel.NavigateGoBack();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e) {
        // XamlRoot is only set once the page is in the visual tree, so it is handed over on Loaded
        // rather than in the constructor.
        ViewModel.SetXamlRoot(XamlRoot);
    }

    protected override void OnNavigatedTo(NavigationEventArgs e) {
        // A parameter of any other type is ignored, and the view model is not filled.
        if (e.Parameter is RestoreDetailPageInfo pageInfo) {
            ViewModel.FillContent(pageInfo);
        }
    }
    private void SaveContactButton_Click(object sender, RoutedEventArgs e) {
        // Task.Run moves the save off the UI thread, and the task is discarded, so the click
        // handler returns at once.
        Task.Run(() => ViewModel.SaveToCSVFile());
    }
}
