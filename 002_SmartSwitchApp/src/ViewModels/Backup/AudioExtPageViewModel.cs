/*
 * Backs the audio page for the Audio_Category_EX category, with the behaviour coming from
 * AudioPageViewModelBase.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class AudioExtPageViewModel :  AudioPageViewModelBase 
{
    public AudioExtPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategoryEx.Audio_Category_EX)
    {
        InitializeBase();
    }

    /// <summary>
    /// Differs from the non-extended audio page only in this string and the category id.
    /// </summary>
    protected override string GetStringOfItem()
    {
        return "MUSIC_SD";
    }
}
