/*
 * Builds the videos view model on top of the thumbnail loader. It adds only the category
 * description text, which is written when category loading completes.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;
using Samsung.OneUI.WinUI.Utils.Extensions;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using Windows.Foundation;

namespace SmartSwitchApp.Models.Backup
{    
    public class VideosPageViewModelBase : ThumbnailViewModelBase
    {
        public VideosPageViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) : base(bnrService, uiThreadService, eventAggregator, category)
        {
            // Called after the ThumbnailViewModelBase constructor has set up the queue and the
            // item sizes.
            InitializeBase();
        }

        protected override void CategoryLoadingCompleted()
        {
            base.CategoryLoadingCompleted();
            CategoryDescriptionText = string.Empty;
            // The leading sentence, formatted with the lower-cased localized video name, is added
            // only when at least one folder exists. The sentences after it are always appended.
            if(MultimediaFolders.Count > 0)
            {
                CategoryDescriptionText = string.Format("MSG_ImagesDescription".GetLocalized(), "MNU_Video".GetLocalized().ToLower()) + ' ';
            }
            CategoryDescriptionText += $"{"MSG_ImagesDescription1".GetLocalized()} " +
                $"{string.Format("MSG_MediaFileBackup".GetLocalized(), "MNU_Video".GetLocalized().ToLower())} " +
                $"{"MSG_ImagesDescription3".GetLocalized()}";
        }
    }
   
}
