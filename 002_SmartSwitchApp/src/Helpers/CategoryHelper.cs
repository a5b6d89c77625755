using System;
using System.Collections.Generic;
using SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Views.Backup;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Helpers
{
    /// <summary>
    /// Maps a category number to its page type and view model type, keeping the base and extended
    /// category tables apart.
    /// </summary>
    public static class CategoryHelper
    {
        private static readonly Dictionary<BnRCategory, Type> CategoriesTypesToPageDictionary = new Dictionary<BnRCategory, Type>
        {
            { BnRCategory.Application, typeof(AppsPage) },
            { BnRCategory.Audio, typeof(AudioPage) },
            { BnRCategory.CallAndContacts, typeof(CallAndContactsPage)},
            { BnRCategory.DocumentsAndFiles, typeof(DocumentsAndFilesPage) },
            { BnRCategory.HomescreenAndLock, typeof(HomescreenPage) },
            { BnRCategory.Image, typeof(ImagesPage) },
            { BnRCategory.Messages, typeof(MessagesPage) },
            { BnRCategory.Settings, typeof(SettingsPage) },
            { BnRCategory.Video, typeof(VideosPage) },
            { BnRCategory.GalaxyWearable, typeof(GalaxyWearablePage)},
        };

        private static readonly Dictionary<BnRCategoryEx, Type> ExtCategoriesTypesToPageDictionary = new Dictionary<BnRCategoryEx, Type>
        {
            { BnRCategoryEx.Audio, typeof(AudioExtPage) },            
            { BnRCategoryEx.DocumentsAndFiles, typeof(DocumentsAndFilesExtPage) },
            { BnRCategoryEx.Image, typeof(ImagesExtPage) },
            { BnRCategoryEx.Video, typeof(VideosExtPage) }
        };

        private static readonly Dictionary<BnRCategory, Type> CategoriesTypesToViewModelDictionary = new Dictionary<BnRCategory, Type>
        {
            { BnRCategory.Application, typeof(AppsPageViewModel) },
            { BnRCategory.Audio, typeof(AudioPageViewModel) },
            { BnRCategory.CallAndContacts, typeof(CallAndContactsPageViewModel)},
            { BnRCategory.DocumentsAndFiles, typeof(DocumentsAndFilesPageViewModel) },
            { BnRCategory.HomescreenAndLock, typeof(HomescreenPageViewModel) },
            { BnRCategory.Image, typeof(ImagesPageViewModel) },
            { BnRCategory.Messages, typeof(MessagesPageViewModel) },
            { BnRCategory.Settings, typeof(SettingsPageViewModel) },
            { BnRCategory.Video, typeof(VideosPageViewModel) },
            { BnRCategory.GalaxyWearable, typeof(GalaxyWearablePageViewModel)},
        };

        private static readonly Dictionary<BnRCategoryEx, Type> ExtCategoriesTypesToViewModelDictionary = new Dictionary<BnRCategoryEx, Type>
        {
            { BnRCategoryEx.Audio, typeof(AudioExtPageViewModel) },            
            { BnRCategoryEx.DocumentsAndFiles, typeof(DocumentsAndFilesExtPageViewModel) },
            { BnRCategoryEx.Image, typeof(ImagesExtPageViewModel) },
            { BnRCategoryEx.Video, typeof(VideosExtPageViewModel) }
        };

        public static Type ConvertCategoryToViewModel(int category)
        {
            // Values below BnRCategoryEx.Image map to BnRCategory; the rest map to BnRCategoryEx.
            // Both enums share one int space, so this ordering must hold.
            if(category < (int)BnRCategoryEx.Image)
            {
                // A value with no entry in the table throws KeyNotFoundException.
                return CategoriesTypesToViewModelDictionary[(BnRCategory)category];
            }
            else
            {
                return ExtCategoriesTypesToViewModelDictionary[(BnRCategoryEx)category];
            }
        }

        /// <summary>
        /// Same split as ConvertCategoryToViewModel; the two tables on each side must list the same
        /// categories.
        /// </summary>
        public static Type ConvertCategoryToPage(int category)
        {
            if(category < (int)BnRCategoryEx.Image)
            {
                return CategoriesTypesToPageDictionary[(BnRCategory)category];
            }
            else
            {
                return ExtCategoriesTypesToPageDictionary[(BnRCategoryEx)category];
            }
        }
    }
}
