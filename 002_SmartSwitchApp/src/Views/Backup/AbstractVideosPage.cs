/*
 * Gives backup video pages a shared abstract base bound to VideosPageViewModel.
 */
#nullable enable

using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractVideosPage : BindedPage<VideosPageViewModel>;
