/*
 * Restore page that loads a chosen CSV file's path and header fields into its view model on
 * arrival and fills the CSV fields from them; its back button returns to RestoreByFilePage.
 */
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models.BnR;
using System;

namespace SmartSwitchApp.Views.Restore
{
[global::SmartSwitchApp.Attributes.PageAttributes.RestorePage]
public sealed partial class RestoreByCSVFilePage : global::SmartSwitchApp.Views.Restore.AbstractRestoreByCSVFilePage
{
    public RestoreByCSVFilePage()
    {
        this.InitializeComponent();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        ViewModel.NavigateToPage(typeof(RestoreByFilePage), true);
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        // Any other navigation parameter, including null, leaves the view model as it was.
        if (e.Parameter is BnRCSVFileInfo bnRCSVFileInfo)
        {
            ViewModel.FilePath = bnRCSVFileInfo.filePath;
            ViewModel.CSVHeaderFields = bnRCSVFileInfo.csvHeaderFields;
            // Called only after both the path and the header fields have been set.
            ViewModel.FillCSVField();
        }
    }
}
}
