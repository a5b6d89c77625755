/*
 * Uses the failed-item page logic inherited from MultimediaBaseFailedDetailPageViewModel for the
 * audio category. Initialize runs the base setup first and then sets CategoryType, so the category
 * is in place before UpdateItemListAudio forwards to the inherited UpdateItemList.
 */
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class AudioFailedDetailPageViewModel : MultimediaBaseFailedDetailPageViewModel
{
    public AudioFailedDetailPageViewModel(IBackupResultInformations backupResultInformations,
        INavigationService navigationService) : base(backupResultInformations, navigationService)
    {
        InitializeBase();
    }

    protected override void Initialize()
    {
        base.Initialize();
        CategoryType = BnRCategory.Audio_Category;
    }

    public void UpdateItemListAudio()
    {
        UpdateItemList();
    }
}
