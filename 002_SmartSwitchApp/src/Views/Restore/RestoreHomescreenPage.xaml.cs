/*
 * Sets up the home-screen restore page: the constructor loads its markup, and the command bar's
 * back button passes navigation to the view model.
 */
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;
using System;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Restore ;

[RestorePage]
public sealed partial class RestoreHomescreenPage : AbstractRestoreHomescreenPage
{
    public RestoreHomescreenPage()
    {
        InitializeComponent();
    }

    private void CommandBar_BackButtonEvent(object sender, EventArgs e)
    {
        // Going back is handled by the bound view model rather than by this page.
        ViewModel.NavigateGoBack();
    }
}

/// <summary>
/// A non-generic middle class lets the XAML root derive from BindedPage with a fixed view model.
/// </summary>
public abstract class AbstractRestoreHomescreenPage : BindedPage<RestoreHomescreenPageViewModel>
{
    protected AbstractRestoreHomescreenPage() { }
}
