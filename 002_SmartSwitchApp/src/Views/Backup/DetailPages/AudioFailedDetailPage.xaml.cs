using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;

namespace SmartSwitchApp.Views.Backup.DetailPages;

/// <summary>
/// Non-generic base, since XAML cannot name a generic page type.
/// </summary>
public abstract class AbstractAudioFailedDetailPage : BindedPage<AudioFailedDetailPageViewModel>;
