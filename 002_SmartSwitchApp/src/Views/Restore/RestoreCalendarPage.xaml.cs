/*
 * Binds the calendar restore page to RestoreCalendarPageViewModel through a two-level class chain.
 */
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Animation;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore;

namespace SmartSwitchApp.Views.Restore;

public sealed partial class RestoreCalendarPage : AbstractRestoreCalendarPage
{

}

/// <summary>
/// XAML cannot name a generic base type, so this class fixes BindedPage's type argument for the
/// page.
/// </summary>
public abstract class AbstractRestoreCalendarPage : BindedPage<RestoreCalendarPageViewModel>
{

}
