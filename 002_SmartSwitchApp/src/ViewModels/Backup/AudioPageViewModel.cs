/*
 * Backs the audio page for the Audio_Category category, with the behaviour coming from
 * AudioPageViewModelBase.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class AudioPageViewModel : AudioPageViewModelBase
{
    public AudioPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategory.Audio_Category)
    {
        InitializeBase();
    }

    /// <summary>
    /// The extended audio page returns "MUSIC_SD" here instead.
    /// </summary>
    protected override string GetStringOfItem()
    {
        return "MUSIC";
    }
}
