/*
 * Binds the restore page for images to RestoreMultimeidaViewModelBase with Images_Category; the
 * constructor only sets the description, placing the lower-cased localized image name into the
 * images description template.
 */
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Restore;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreImagesPageViewModel : RestoreMultimeidaViewModelBase
    {
        public RestoreImagesPageViewModel(IUIThreadService uiThreadService, INavigationService navigationService,
            IEventAggregator eventAggregator) : base(uiThreadService, navigationService, eventAggregator,
            BnRCategory.Images_Category)
        {
            InitializeBase();
            CategoryDescription = string.Format("MSG_RestoreImagesDescription".GetLocalized(), "MNU_Image1".GetLocalized().ToLowerInvariant()); 
        }
    }
}
