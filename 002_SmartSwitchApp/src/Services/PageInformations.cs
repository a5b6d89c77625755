/*
 * Answers the lookups that navigation needs, all keyed by page attribute types. A page type maps
 * to its attribute through pairs registered with AddPageAttribute, and the attribute maps to the
 * shell page to show and to the background style name that NavigationService publishes in
 * ChangePageBackgroundEvent. The two attribute tables are filled once in the constructor and only
 * read afterwards.
 */
using Microsoft.UI.Xaml;

using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;

namespace SmartSwitchApp.Services
{
    public class PageInformations : IPageInformations, IDependencyInjection
    {
        public Type PageToNavigate { get; set; }

        /// <summary>
        /// Style names sent as PageBackgroundStyleName; several attributes share one name, so they
        /// share one background.
        /// </summary>
        private const string DevicePageStyleName = "DeviceGrid";
        private const string BackupPageStyleName = "BnRGrid";
        private const string PreferencesPageStyleName = "PreferencesGrid";
        private const string SyncPageStyleName = "SyncGrid";

        public PageInformations()
        {
            _pageNavigation = new Dictionary<Type, Type>();
            _pageColorStyles = new Dictionary<Type, string>();
            _pageTypesAndAttributes = new Dictionary<Type, Type>();

            Initialize();
        }

        /// <summary>
        /// Both tables hold the same thirteen attribute keys, so any attribute with a shell page
        /// also has a style. The style is not tied to the area: BackupProgress and RestoreProgress
        /// use DeviceGrid, while SyncPreferences alone uses SyncGrid.
        /// </summary>
        private void Initialize()
        {
            _pageNavigation.Add(typeof(DevicePageAttribute), typeof(DeviceShellPage));
            _pageNavigation.Add(typeof(BackupPageAttribute), typeof(BackupShellPage));
            _pageNavigation.Add(typeof(BackupProgressPageAttribute), typeof(BackupProgressShellPage));
            _pageNavigation.Add(typeof(BackupResultPageAttribute), typeof(BackupResultShellPage));
            _pageNavigation.Add(typeof(RestorePageAttribute), typeof(RestoreShellPage));
            _pageNavigation.Add(typeof(RestoreProgressPageAttribute), typeof(RestoreProgressShellPage));
            _pageNavigation.Add(typeof(RestoreResultPageAttribute), typeof(RestoreResultShellPage));
            _pageNavigation.Add(typeof(PreferencesPageAttribute), typeof(PreferencesShellPage));
            _pageNavigation.Add(typeof(SyncPageAttribute), typeof(SyncShellPage));
            _pageNavigation.Add(typeof(SyncPreferencesPageAttribute), typeof(SyncPreferencesShellPage));
            _pageNavigation.Add(typeof(DeviceInformationPageAttribute), typeof(DeviceInformationShellPage));
            _pageNavigation.Add(typeof(SmartSwitchInformationPageAttribute), typeof(SmartSwitchInformationShellPage));
            _pageNavigation.Add(typeof(USBDriverPageAttribute), typeof(USBDriverShellPage));

            _pageColorStyles.Add(typeof(DevicePageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(BackupPageAttribute), BackupPageStyleName);
            _pageColorStyles.Add(typeof(BackupProgressPageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(BackupResultPageAttribute), BackupPageStyleName);
            _pageColorStyles.Add(typeof(RestorePageAttribute), BackupPageStyleName);
            _pageColorStyles.Add(typeof(RestoreProgressPageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(RestoreResultPageAttribute), BackupPageStyleName);
            _pageColorStyles.Add(typeof(PreferencesPageAttribute), PreferencesPageStyleName);
            _pageColorStyles.Add(typeof(SyncPageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(SyncPreferencesPageAttribute), SyncPageStyleName);
            _pageColorStyles.Add(typeof(DeviceInformationPageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(SmartSwitchInformationPageAttribute), DevicePageStyleName);
            _pageColorStyles.Add(typeof(USBDriverPageAttribute), DevicePageStyleName);
        }

        public void AddPageAttribute(Type page, Type attribute)
        {
            // Dictionary.Add throws ArgumentException if the same page type is registered twice,
            // and a page can carry only one attribute.
            _pageTypesAndAttributes.Add(page, attribute);
        }

        public bool GetShellPageToNavigate(Type attribute, out Type pageToNavigate)
        {
            // No null guard here, unlike GetAttributeFromPage; passing a null attribute makes
            // TryGetValue throw ArgumentNullException rather than return false.
            return _pageNavigation.TryGetValue(attribute, out pageToNavigate);
        }

        public bool GetPageColorStyle(Type attribute, out string pageColorStyle)
        {
            // Returns false with a null style for attributes outside the table; NavigationService
            // then skips the background event.
            return _pageColorStyles.TryGetValue(attribute, out pageColorStyle);
        }

        public bool GetAttributeFromPage(Type page, out Type attribute)
        {
            // A null page is accepted because NavigationService passes Content?.GetType(), which
            // is null while the frame is empty.
            if(page == null)
            {
                attribute = null;
                return false;
            }

            return _pageTypesAndAttributes.TryGetValue(page, out attribute);
        }

        private readonly Dictionary<Type, Type> _pageNavigation;
        private readonly Dictionary<Type, string> _pageColorStyles;
        private readonly Dictionary<Type, Type> _pageTypesAndAttributes;
    }
}
