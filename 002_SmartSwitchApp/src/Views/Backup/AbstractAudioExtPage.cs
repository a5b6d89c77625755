/*
 * Gives the audio page an empty abstract base type, closed over AudioExtPageViewModel.
 */
namespace SmartSwitchApp.Views.Backup
{
    using SmartSwitchApp.Utils;
    using SmartSwitchApp.ViewModels.Backup;

    /// <summary>
    /// Adds no members of its own, so all behaviour comes from BindedPage.
    /// </summary>
    public abstract class AbstractAudioExtPage : BindedPage<AudioExtPageViewModel> { }
}
