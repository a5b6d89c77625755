/*
 * Images category view model for backup. When loading completes it builds a description: an
 * optional sentence naming the category, followed by a three-part notice about media file backup.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using System;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Converters;
using CommunityToolkit.WinUI;

namespace SmartSwitchApp.Models.Backup
{
    public class ImagesPageViewModelBase : ThumbnailViewModelBase
    {
        public ImagesPageViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) :
            base(bnrService, uiThreadService, eventAggregator, category)
        {
            InitializeBase();
        }

        protected override void CategoryLoadingCompleted()
        {
            base.CategoryLoadingCompleted();
            // Cleared first because the text below is appended with +=, so a repeated completion
            // would otherwise grow it.
            CategoryDescriptionText = string.Empty;

            if (this.MultimediaFolders.Count > 0)
            {
                CategoryDescriptionText = string.Format(
                        ResourceExtensions.GetLocalized("MSG_ImagesDescription"),
                        ResourceExtensions.GetLocalized("MNU_Image1").ToLower()) + " ";
            }

            // Always appended, folders or not: three localized fragments joined by single spaces,
            // the middle one being the media-backup message filled with the lowercased image
            // label.
            CategoryDescriptionText += string.Format("{0} {1} {2}",
                 ResourceExtensions.GetLocalized("MSG_ImagesDescription1"),
                 string.Format(ResourceExtensions.GetLocalized("MSG_MediaFileBackup"), ResourceExtensions.GetLocalized("MNU_Image").ToLower()),
                 ResourceExtensions.GetLocalized("MSG_ImagesDescription3")
                );
        }
    }
}
