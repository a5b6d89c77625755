/*
 * Audio category view model for backup: once loading finishes it builds the category description
 * text, on top of the thumbnail and selection behaviour it inherits.
 */
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using System;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Converters;
using CommunityToolkit.WinUI;
using SmartSwitchApp.Utils;

namespace SmartSwitchApp.Models.Backup
{
    public class AudioPageViewModelBase : ThumbnailViewModelBase
    {
        public AudioPageViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) :
            base(bnrService, uiThreadService, eventAggregator, category)
        {
            InitializeBase();
        }

        protected override void CategoryLoadingCompleted()
        {
            base.CategoryLoadingCompleted();
            // Reset first because the notice below is appended with +=, so a repeated completion
            // would otherwise grow the text.
            CategoryDescriptionText = string.Empty;

            // The formatted sentence with the lowercased audio label is only added when at least
            // one folder loaded; with zero folders the text is just the private-data notice.
            if (this.MultimediaFolders.Count > 0)
            {
                CategoryDescriptionText = string.Format(
                        ResourceExtensions.GetLocalized("MSG_ImagesDescription"),
                        ResourceExtensions.GetLocalized("MNU_Audio_1").ToLower()) + " ";
            }

            CategoryDescriptionText += ResourceExtensions.GetLocalized("MSG_NotSupportPrivateData");
        }
    }
}
