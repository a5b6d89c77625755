/*
 * Documents-and-files category view model for backup, built directly on the folder-and-file
 * selection base; when loading completes it composes a description from a localized sentence
 * naming the category and a private-data notice.
 */
using CommunityToolkit.WinUI;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Converters;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using System;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Models.Backup
{
    /// <summary>
    /// Documents &amp; files page viewmodel
    /// </summary>
    public class DocumentsAndFilesPageViewModelBase : MultimediaViewModelBase
    {
        public DocumentsAndFilesPageViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) :
            base(bnrService, uiThreadService, eventAggregator, category)
        {
            InitializeBase();
        }

        protected override void CategoryLoadingCompleted()
        {
            base.CategoryLoadingCompleted();
            // Cleared first because the notice below is appended with +=, so running this twice
            // would otherwise duplicate text.
            CategoryDescriptionText = string.Empty;

            // The category sentence is only included when folders were loaded; an empty result
            // leaves just the private-data notice.
            if (this.MultimediaFolders.Count > 0)
            {
                CategoryDescriptionText = string.Format(
                        ResourceExtensions.GetLocalized("MSG_ImagesDescription"),
                        ResourceExtensions.GetLocalized("MNU_DocumentsAndFiles").ToLower()) + " ";
            }

            CategoryDescriptionText += ResourceExtensions.GetLocalized("MSG_NotSupportPrivateData");
        }

    }
}
