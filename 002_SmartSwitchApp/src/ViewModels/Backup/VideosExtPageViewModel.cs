/*
 * Page model for the extended video category; it differs from the regular video page only in the
 * category id passed to the base and the item key "VIDEO_SD".
 */
using SmartSwitchApp.Core.IServices;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup
{
    public class VideosExtPageViewModel : VideosPageViewModelBase
    {
        public VideosExtPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)BnRCategoryEx.Videos_Category_EX)
        {
            InitializeBase();
        }

        protected override string GetStringOfItem() => "VIDEO_SD";
    }
}
