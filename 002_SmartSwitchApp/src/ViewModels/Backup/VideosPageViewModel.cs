/*
 * Page model for the regular video category; the shared base does the work, and this class
 * supplies only the category id and the item key "VIDEO".
 */
using SmartSwitchApp.Core.IServices;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup
{
    public class VideosPageViewModel : VideosPageViewModelBase
    {
        public VideosPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator) : base(bnrService, uiThreadService, eventAggregator, (int)BnRCategory.Videos_Category)
        {
            InitializeBase();
        }

        protected override string GetStringOfItem() => "VIDEO";
    }
}
