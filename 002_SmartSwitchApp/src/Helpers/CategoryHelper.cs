/*
 * Maps a backup category number to the page type and the view-model type that show it. Two pairs
 * of read-only tables hold the mapping: one pair keyed by BnRCategory and one by BnRCategoryEx.
 * Both conversion methods compare the raw int with BnRCategoryEx.Images_Category_EX, cast it to
 * the enum of the chosen table and index that table, so the two methods always split categories
 * the same way.
 */
using System;
using System.Collections.Generic;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Views.Backup;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Helpers
{
    public static class CategoryHelper
    {
        /// <summary>
        /// Ten base categories with pages. A key whose int value is at or above
        /// BnRCategoryEx.Images_Category_EX is never reached, because the conversion methods only
        /// read this table for values below it.
        /// </summary>
        private static readonly Dictionary<BnRCategory, Type> CategoriesTypesToPageDictionary = new Dictionary<BnRCategory, Type>
        {
            { BnRCategory.Apps_Category, typeof(AppsPage) },
            { BnRCategory.Audio_Category, typeof(AudioPage) },
            { BnRCategory.CallContacts_Category, typeof(CallAndContactsPage)},
            { BnRCategory.DocFiles_Category, typeof(DocumentsAndFilesPage) },
            { BnRCategory.HomeScreen_Category, typeof(HomescreenPage) },
            { BnRCategory.Images_Category, typeof(ImagesPage) },
            { BnRCategory.Messages_Category, typeof(MessagesPage) },
            { BnRCategory.Settings_Category, typeof(SettingsPage) },
            { BnRCategory.Videos_Category, typeof(VideosPage) },
            { BnRCategory.GalaxyWearable_Category, typeof(GalaxyWearablePage)},
        };

        /// <summary>
        /// Only four extended categories have pages. Any other BnRCategoryEx value at or above the
        /// threshold makes ConvertCategoryToPage throw KeyNotFoundException from the indexer.
        /// </summary>
        private static readonly Dictionary<BnRCategoryEx, Type> ExtCategoriesTypesToPageDictionary = new Dictionary<BnRCategoryEx, Type>
        {
            { BnRCategoryEx.Audio_Category_EX, typeof(AudioExtPage) },            
            { BnRCategoryEx.DocFiles_Category_EX, typeof(DocumentsAndFilesExtPage) },
            { BnRCategoryEx.Images_Category_EX, typeof(ImagesExtPage) },
            { BnRCategoryEx.Videos_Category_EX, typeof(VideosExtPage) }
        };

        /// <summary>
        /// Its keys match CategoriesTypesToPageDictionary one for one, so a base category that
        /// resolves to a page also resolves to a view model.
        /// </summary>
        private static readonly Dictionary<BnRCategory, Type> CategoriesTypesToViewModelDictionary = new Dictionary<BnRCategory, Type>
        {
            { BnRCategory.Apps_Category, typeof(AppsPageViewModel) },
            { BnRCategory.Audio_Category, typeof(AudioPageViewModel) },
            { BnRCategory.CallContacts_Category, typeof(CallAndContactsPageViewModel)},
            { BnRCategory.DocFiles_Category, typeof(DocumentsAndFilesPageViewModel) },
            { BnRCategory.HomeScreen_Category, typeof(HomescreenPageViewModel) },
            { BnRCategory.Images_Category, typeof(ImagesPageViewModel) },
            { BnRCategory.Messages_Category, typeof(MessagesPageViewModel) },
            { BnRCategory.Settings_Category, typeof(SettingsPageViewModel) },
            { BnRCategory.Videos_Category, typeof(VideosPageViewModel) },
            { BnRCategory.GalaxyWearable_Category, typeof(GalaxyWearablePageViewModel)},
        };

        /// <summary>
        /// Same four keys as ExtCategoriesTypesToPageDictionary, so extended pages and view models
        /// stay paired.
        /// </summary>
        private static readonly Dictionary<BnRCategoryEx, Type> ExtCategoriesTypesToViewModelDictionary = new Dictionary<BnRCategoryEx, Type>
        {
            { BnRCategoryEx.Audio_Category_EX, typeof(AudioExtPageViewModel) },            
            { BnRCategoryEx.DocFiles_Category_EX, typeof(DocumentsAndFilesExtPageViewModel) },
            { BnRCategoryEx.Images_Category_EX, typeof(ImagesExtPageViewModel) },
            { BnRCategoryEx.Videos_Category_EX, typeof(VideosExtPageViewModel) }
        };

        /// <summary>
        /// The test is strict, so passing (int)BnRCategoryEx.Images_Category_EX itself reaches the
        /// extended table and returns ImagesExtPageViewModel.
        /// </summary>
        public static Type ConvertCategoryToViewModel(int category)
        {
            // Values below BnRCategoryEx.Images_Category_EX map to BnRCategory; the rest map to BnRCategoryEx.
            // Both enums share one int space, so this ordering must hold.
            if(category < (int)BnRCategoryEx.Images_Category_EX)
            {
                // The cast does not check that the int is a defined BnRCategory. An unmapped value
                // throws KeyNotFoundException here rather than returning null.
                return CategoriesTypesToViewModelDictionary[(BnRCategory)category];
            }
            else
            {
                return ExtCategoriesTypesToViewModelDictionary[(BnRCategoryEx)category];
            }
        }

        /// <summary>
        /// Must keep the same threshold as ConvertCategoryToViewModel, so that a category gets its
        /// page and its view model from the same family.
        /// </summary>
        public static Type ConvertCategoryToPage(int category)
        {
            if(category < (int)BnRCategoryEx.Images_Category_EX)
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
