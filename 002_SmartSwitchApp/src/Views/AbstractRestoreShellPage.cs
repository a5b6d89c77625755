/*
 * Pairs RestoreShellPage with RestoreShellPageViewModel through an empty abstract BindedPage base.
 */
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views;

public sealed partial class RestoreShellPage : AbstractRestoreShellPage {
}

public abstract class AbstractRestoreShellPage : BindedPage<ViewModels.RestoreShellPageViewModel> { }
