/*
 * Binds the images restore page to RestoreImagesPageViewModel; the page class adds nothing beyond
 * its base.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;
using SmartSwitchApp.Attributes.PageAttributes;
using Microsoft.UI.Xaml.Input;
using Newtonsoft.Json;
using Samsung.OneUI.WinUI.Controls;

namespace SmartSwitchApp.Views.Restore ;

public sealed partial class RestoreImagesPage : AbstractRestoreImagesPage
{

}

/// <summary>
/// Fixes the generic BindedPage to the images view model, because XAML cannot declare a generic
/// base.
/// </summary>
public abstract class AbstractRestoreImagesPage : BindedPage<RestoreImagesPageViewModel>
{
    protected AbstractRestoreImagesPage() { }
}
