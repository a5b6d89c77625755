/*
 * Declares an empty abstract page type that fixes BindedPage's type argument to
 * VideosExtPageViewModel.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup
{
    public abstract class AbstractVideosExtPage : BindedPage<VideosExtPageViewModel>
    {
    }
}
