/*
 * Sets a fixed localized description for the home screen category. When the load event arrives it
 * only clears the loading flag on the UI thread, and it keeps no item lists or selection state.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class HomescreenPageViewModel : BackupViewModelBase
{
    public HomescreenPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService,
        IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategory.HomeScreen_Category)
    {
        InitializeBase();
    }
    
    protected override void Initialize()
    {
        // The description is two localized strings joined by a single space.
        CategoryDescriptionText =
            $"{"MSG_HomescreenDescription".GetLocalized()} {"MSG_HomeScreen_Tooltip".GetLocalized()}";
    }

    protected override void OnBnRCategoryLoadedEvent(object obj)
    {
        _uiThreadService.UpdateUIThreadAsync(new DispatcherQueueHandler(() =>
        {
            IsLoadingData = false;
        }));
    }
}
