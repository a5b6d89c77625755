/*
 * Images view model for the main images category. It inherits all behaviour from the shared images
 * base and only supplies its category value and "PHOTO" as the item key.
 */
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class ImagesPageViewModel : ImagesPageViewModelBase
{
    public ImagesPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService,
        IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategory.Images_Category)
    {
        InitializeBase();
    }
    
    protected override string GetStringOfItem()
    {
        return "PHOTO";
    }
}
