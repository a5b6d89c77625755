/*
 * Binds the contacts restore page to RestoreContactsPageViewModel through a two-level class chain.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Animation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore
{
    public sealed partial class RestoreContactsPage : AbstractRestoreContactsPage
    {

    }

    /// <summary>
    /// XAML cannot name a generic base type, so this class fixes BindedPage's type argument for the
    /// page.
    /// </summary>
    public abstract class AbstractRestoreContactsPage : BindedPage<RestoreContactsPageViewModel>
    {

    }
}
