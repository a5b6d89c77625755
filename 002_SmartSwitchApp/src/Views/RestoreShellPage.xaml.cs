using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Messages.Views.Device.Dialogs;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Views;

[RestoreShellPageAttribute]
public sealed partial class RestoreShellPage : AbstractRestoreShellPage {
	public RestoreShellPage() {
		InitializeComponent();
	}
}

/// <summary>
/// A non-generic base the XAML root can name, since XAML can't express the generic page type.
/// </summary>
public abstract class AbstractRestoreShellPage : BindedPage<ViewModels.RestoreShellPageViewModel> { }
