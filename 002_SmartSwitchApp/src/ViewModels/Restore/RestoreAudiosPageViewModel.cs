/*
 * Audio restore page view model: it hands the Audio category and the shared services to the
 * multimedia base and sets a localized playlist notice as the category description.
 */
#region

using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Restore;
using SmartSwitchApp.Services.Interfaces;

#endregion

namespace SmartSwitchApp.ViewModels.Restore;

/// <summary>
///     RestoreAudiosPageViewModel
/// </summary>
public class RestoreAudiosPageViewModel : RestoreMultimeidaViewModelBase
{
    public RestoreAudiosPageViewModel(IUIThreadService uiThreadService, INavigationService navigationService,
        IEventAggregator eventAggregator) : base(uiThreadService, navigationService, eventAggregator,
        BnRCategory.Audio_Category)
    {
        InitializeBase();
        CategoryDescription = "MNU_Playlists_Noti".GetLocalized();
    }
}
