/*
 * Images view model for the extended images category. It inherits all behaviour from the shared
 * images base and only supplies its category value and "PHOTO_SD" as the item key.
 */
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class ImagesExtPageViewModel : ImagesPageViewModelBase
{
    public ImagesExtPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService,
        IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategoryEx.Images_Category_EX)
    {
        InitializeBase();
    }

    protected override string GetStringOfItem()
    {
        return "PHOTO_SD";
    }
}
