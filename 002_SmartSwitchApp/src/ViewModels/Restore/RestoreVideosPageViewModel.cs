/*
 * Binds the restore page for videos to RestoreMultimeidaViewModelBase with Videos_Category; the
 * constructor only sets the description, placing the lower-cased localized video name into the
 * same template the images page uses.
 */
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Restore;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreVideosPageViewModel : RestoreMultimeidaViewModelBase
    {
        public RestoreVideosPageViewModel(IUIThreadService uiThreadService, INavigationService navigationService,
            IEventAggregator eventAggregator) : base(uiThreadService, navigationService, eventAggregator,
            BnRCategory.Videos_Category)
        {
            InitializeBase();
            CategoryDescription = string.Format("MSG_RestoreImagesDescription".GetLocalized(), "MNU_Video".GetLocalized().ToLowerInvariant()); 
        }
    }
}
