/*
 * Holds the app's fixed lookup tables as static readonly fields of one static class. They map
 * status, category, item, backup type and culture values to string keys, icon file names or
 * display names, and keep ordered lists of categories, header keys and package names. Nothing here
 * computes: callers index a table to pick the text key, image or label that matches a value. The
 * type initializer builds every field in textual order the first time any member of ConstValues is
 * touched, and all callers share the tables for the life of the process.
 */
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Utils
{
    /// <summary>
    /// Only the field references are read-only. The dictionaries and lists stay mutable, so code
    /// that adds or removes entries changes them for every reader, and Dictionary and List allow
    /// concurrent reads only while nobody writes. If a dictionary initializer repeats a key, it
    /// throws ArgumentException inside the type initializer, and every later access to any member
    /// of the class then fails with TypeInitializationException.
    /// </summary>
    public static class ConstValues
    {
        /// <summary>
        /// This is static readonly rather than const, so other assemblies read the value at run
        /// time and pick up a change without being recompiled. The field cannot be used where a
        /// compile-time constant is required, such as a switch case label or an attribute argument.
        /// </summary>
        public static readonly string ImageFolderType = "SImageView";
        /// <summary>
        /// Equals against ImageFolderType fails for this value, but StartsWith(ImageFolderType)
        /// succeeds because this literal begins with the shorter tag. Any prefix test must
        /// therefore check this longer tag first, or both kinds are taken as the shorter one.
        /// </summary>
        public static readonly string ImageFolderTypeExternal = "SImageViewExt";

        /// <summary>
        /// Only OnlySpbm and SpbmAndCsv have entries, so indexing with any other value, including
        /// an integer cast to the enum, throws KeyNotFoundException. Use TryGetValue when the value
        /// may hold something else. For example, SpbmAndCsv gives "MSG_Select_ContactFormat3".
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.CallAndContactsSaveType, string>
            CallAndContactsSaveTypeDictionary = new Dictionary<SmartSwitchApp.Core.Models.CallAndContactsSaveType, string>
            {
                {
                    SmartSwitchApp.Core.Models.CallAndContactsSaveType.OnlySpbm,
                    "MSG_Select_ContactFormat2"
                },
                {
                    SmartSwitchApp.Core.Models.CallAndContactsSaveType.SpbmAndCsv,
                    "MSG_Select_ContactFormat3"
                }
            };

        /// <summary>
        /// AllGood, NotAllGood and AllBad all map to the same "MNU_BackUpCompletion", so this title
        /// key does not vary with the outcome. The detail and description tables below are what
        /// tell the outcomes apart. None has an entry whose value is an empty string, so a lookup
        /// with None returns "" instead of throwing.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            BackupStatusTypeDictionary = new Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            {
                {SmartSwitchApp.Core.Models.BackupStatusType.None, ""},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllGood, "MNU_BackUpCompletion"},
                {SmartSwitchApp.Core.Models.BackupStatusType.NotAllGood, "MNU_BackUpCompletion"},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllBad, "MNU_BackUpCompletion"}
            };

        /// <summary>
        /// This table uses the same four keys as BackupStatusTypeDictionary, but here each non-None
        /// status has its own key: AllGood gives "MSG_BackupCompletedAll", NotAllGood gives
        /// "MSG_BackupCompleted", and AllBad gives "MSG_BackupFailCompletedAll". A new
        /// BackupStatusType member must be added to all three status tables, because the indexer
        /// throws KeyNotFoundException on a missing key.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            BackupStatusDetailTypeDictionary = new Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            {
                {SmartSwitchApp.Core.Models.BackupStatusType.None, ""},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllGood, "MSG_BackupCompletedAll"},
                {SmartSwitchApp.Core.Models.BackupStatusType.NotAllGood, "MSG_BackupCompleted"},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllBad, "MSG_BackupFailCompletedAll"}
            };

        /// <summary>
        /// Both None and AllBad map to empty strings here, so only AllGood
        /// ("MSG_BackupCompletedAllGood2") and NotAllGood ("MSG_BackupCompletedDescription2") yield
        /// a description key. A caller that tests the result for empty can hide this line for those
        /// two statuses without a separate status check.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            SuccessfullyBackupDescriptionDictionary = new Dictionary<SmartSwitchApp.Core.Models.BackupStatusType, string>
            {
                {SmartSwitchApp.Core.Models.BackupStatusType.None, ""},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllGood, "MSG_BackupCompletedAllGood2"},
                {SmartSwitchApp.Core.Models.BackupStatusType.NotAllGood, "MSG_BackupCompletedDescription2"},
                {SmartSwitchApp.Core.Models.BackupStatusType.AllBad, ""}
            };

        /// <summary>
        /// Category-to-text-key table with eleven entries. Apps_Category and AppleAppList_Category
        /// share "MNU_Apps". Images_Category uses "MNU_Image1", the same key as ItemType.Photo in
        /// the item table, and HomeScreen_Category uses "MSG_HomeScreen", the same key as
        /// ItemType.HomeScreen. Its keys match BackupCategoriesTypesImagesDictionary one for one. A
        /// category added to only one of the two tables makes an indexer lookup in the other throw.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory, string>
            BackupCategoriesTypesTranslationsDictionary =
                new Dictionary<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory, string>
                {
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Apps_Category, "MNU_Apps"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.AppleAppList_Category, "MNU_Apps"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Audio_Category, "MNU_Audio_1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.CallContacts_Category, "MNU_CallAndContacts"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.DocFiles_Category, "MNU_DocumentsAndFiles"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.HomeScreen_Category, "MSG_HomeScreen"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Images_Category, "MNU_Image1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Messages_Category, "MNU_Message"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Settings_Category, "MNU_Settings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Videos_Category, "MNU_Video"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.GalaxyWearable_Category, "MNU_GalaxyWearable"}
                };

        /// <summary>
        /// Many items share a key. Memo, TMemo, TMemo2 and NMemo all give "MNU_Memo"; Calllog, Logs
        /// and BnRCallLog all give "MNU_CallLog1"; Alarm and Worldclock both give
        /// "MNU_Alarm_Clock". Unprefixed values such as "ScheduleSetting" or "BTList" mostly repeat
        /// the member name, but not always. LocationService gives "Location" while Location gives
        /// "MNU_LocationService", and Preferences gives "MNU_Settings", the same key as
        /// Settings_Category. Check the neighbouring entries before reusing a value.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BnRTypes.ItemType, string>
            BackupItemTypeTranslationsDictionary =
                new Dictionary<SmartSwitchApp.Core.Models.BnRTypes.ItemType, string>
                {
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Contact, "MNU_Contact"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Calendar, "MNU_Calendar1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Task, "MNU_Task"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SPlanner, "MNU_Calendar1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ScheduleSetting, "ScheduleSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GmMessage, "MNU_Message"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Message, "MNU_Message"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MessageSetting, "MessageSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Memo, "MNU_Memo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SMemo, "MNU_SMemo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.TMemo, "MNU_Memo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SMemo2, "MNU_SMemo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.TMemo2, "MNU_Memo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SNote, "MNU_SNote"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SNote3, "MNU_SNote"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.NMemo, "MNU_Memo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorNotes, "MNU_NewQuavilorNotes"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KidsMode, "MNU_Kidsmode"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SmartReminder, "MNU_Reminder"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KakaoTalk, "MNU_KakaoTalk"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Calllog, "MNU_CallLog1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Logs, "MNU_CallLog1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BnRCallLog, "MNU_CallLog1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Apple_Blockedlist, "MNU_Blockedlist"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Alarm, "MNU_Alarm_Clock"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Worldclock, "MNU_Alarm_Clock"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SBrowser, "MNU_Internet"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SHealth, "MNU_QuavilorHealth"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SHealth2, "MNU_QuavilorHealth"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.TVPlus, "MNU_TVPlus"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BlockChain_KeyStore, "MNU_BlockChain_KeyStore"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BlockChain_Wallet, "MNU_BlockChain_Wallet"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KNoxPortal, "MNU_KNoxPortal"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KNoxMessenger, "MNU_KNoxMessenger"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Onehand_Operation, "MNU_Onehand_Operation"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KeysCafe, "MNU_KeysCafe"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WonderLand, "MNU_WonderLand"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SoundAssistant, "MNU_SoundAssistant"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Pentastic, "MNU_Pentastic"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EdgeTouch, "MNU_EdgeTouch"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SAssistant_CHN, "MNU_SAssistant_CHN"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SecureWifi, "MNU_SecureWifi"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SecureFolder_Self, "MNU_SecureFolder_Self"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Adaptive_apps, "AdaptiveApps"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WhatsApp, "MNU_WhatsApp"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SmartThings, "MNU_SmartThings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.FindMyMobile, "MNU_FindMyMobile"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.LockStar, "MNU_LockStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MultiStar, "MNU_MultiStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.NotiStar, "MNU_NotiStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuickStar, "MNU_QuickStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.RegiStar, "MNU_RegiStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.HomeUp, "MNU_HomeUp"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.NavStar, "MNU_NavStar"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ClockFace, "MNU_ClockFace"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ExpertRaw, "MNU_ExpertRaw"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Tips, "MNU_Tips"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.RoutinePlus, "MNU_RoutinePlus"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.NiceShot, "MNU_NiceShot"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EdgeLightingPlus, "MNU_EdgeLightingPlus"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Calculator, "MNU_Calculator"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorWallet, "MNU_QuavilorWallet"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorMember, "MNU_QuavilorMember"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ThemePark, "MNU_ThemePark"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorFind, "MNU_QuavilorFind"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GlobalGoals, "MNU_GlobalGoals"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GalaxyWatchBackup, "MNU_GalaxyWatchData"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WearablePlugin, "MNU_Plugin"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Apple_VoiceMemo, "MNU_VoiceMemo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Photo, "MNU_Image1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Music, "MNU_Music"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MusicSetting, "MusicSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MusicSettingCHN, "MusicSettingCHN"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Video, "MNU_Video"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GalleryEvent, "GalleryEvent"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GallerySetting, "GallerySetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Photo_Origin, "Photo_Origin"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Usertag, "Usertag"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorVoiceRecord, "QuavilorVoiceRecord"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Podcast, "MNU_Podcast"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Docs, "MNU_Docs"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Others, "MSG_OtherContentFiles"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.VoiceMemo, "MNU_VoiceMemo"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Playlist, "MNU_Playlists"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Lyrics, "Lyrics"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EtcFile, "MNU_File"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EtcFolder, "MU_DownloadFolder1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EBook, "MNU_EBOOK"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.StoryAlbum, "MNU_StoryAlbum"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Application, "MNU_Application"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ApkBlackList, "ApkBlackList"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ApkDenyList, "ApkDenyList"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.AREmoji, "MNU_AREmoji"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.PenUp, "MNU_PenUp"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Email, "MNU_Email"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Wallpaper, "MNU_Wallpaper1"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.HomeScreen, "MSG_HomeScreen"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.LockScreen, "MNU_LockScreen"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GalleryWidget, "GalleryWidget"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ShortcutManager, "ShortcutManager"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DesktopLauncher, "DesktopLauncher"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SNoteWidget, "SNoteWidget"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DualClockWidget, "DualClockWidget"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.LocationService, "Location"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WeatherService, "WeatherService"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DisabledApps, "DisabledApps"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DailyBoard, "DailyBoard"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BixbyHome, "BixbyHome"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ColorTheme, "ColorTheme"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WallpaperSetting, "WallpaperSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DirectDialWidget, "DirectDialWidget"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SmartSuggestions, "SmartSuggestions"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MyPlaceWidget, "MyPlaceWidget"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuaviLorPass, "MNU_QuaviLorPass"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Certificate, "MNU_Certificate"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Bookmark, "MNU_ItemBookmark"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.WiFi, "MNU_WiFiSettings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.HotSpotSetting, "HotSpotSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BlueTooth, "MNU_Bluetooth"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BTList, "BTList"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Radio, "MNU_AppSettingsAndPermissions"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.MyFiles, "MNU_MyFiles"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.NetworkStorage, "MNU_NetworkStorage"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GameLauncher, "MNU_GameLauncher"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Camera, "MNU_SSPC_Camera"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EditingAssets, "MNU_EditingAssets"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.CustomStickers, "CustomStickers"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.VideoPlayerSetting, "VideoPlayerSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.BixbyVision, "BixbyVision"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Adaptive_settings, "AdaptiveSettings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SVoiceSetting, "SVoiceSetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.RuneStone, "MNU_RuneStone"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Preferences, "MNU_Settings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Network, "MSG_NetworkSettings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Configuration, "MNU_PhoneSettingsAndPermissions"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Accessibility, "Accessibility"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Languages, "Languages"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SafetySetting, "SafetySetting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.PeopleStripe, "PeopleStripe"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.CocktailBarService, "CocktailBarService"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.AODService, "AODService"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.TaskEdgePanel, "TaskEdgePanel"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.AppsEdgePanel, "AppsEdgePanel"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Firewall, "Firewall"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SocialAppKey, "SocialAppKey"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Shortcut3x3, "Shortcut3x3"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuickPanel, "QuickPanel"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.GlobalSettings, "GlobalSettings"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Notification, "Notification"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Font, "Font"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DisplayManager, "DisplayManager"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ClipBoard, "ClipBoard"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EdgeLighting, "EdgeLighting"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Ringtone, "MNU_Ringtones"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Location, "MNU_LocationService"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DefaultApps, "DefaultApps"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.Hotkey, "Hotkey"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.ToolsEdgePanel, "ToolsEdgePanel"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.DeviceControls, "DeviceControls"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.EmergencySos, "EmergencySos"},
                    {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SmartManager, "SmartManager"}
                };

        /// <summary>
        /// Keys here are a subset of the ItemType keys in BackupItemTypeTranslationsDictionary, and
        /// they map to different strings for the same item, for example SHealth gives
        /// "MNU_AppName_HEALTH" here but "MNU_QuavilorHealth" there. Whichever table the caller
        /// consults first decides the label. If the new-name table is meant to override, an item
        /// added only here still needs an entry in the main table for paths that read that one
        /// alone.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BnRTypes.ItemType, string>
            BackupItemTypeTranslationsNewDictionary = new Dictionary<SmartSwitchApp.Core.Models.BnRTypes.ItemType, string>
            {
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.KidsMode, "MNU_AppName_KIDS"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SHealth, "MNU_AppName_HEALTH"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.SHealth2, "MNU_AppName_HEALTH"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorNotes, "MNU_AppName_NOTES"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuaviLorPass, "MNU_AppName_PASS"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorMember, "MNU_AppName_MEMBERS"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.QuavilorWallet, "MNU_AppName_WALLET"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.TVPlus, "MNU_AppName_TVPLUS"},
                {SmartSwitchApp.Core.Models.BnRTypes.ItemType.AREmoji, "MNU_GalaxyAvatar"}
            };

        /// <summary>
        /// Icon file name per category, over the same eleven categories as
        /// BackupCategoriesTypesTranslationsDictionary. Apps_Category and AppleAppList_Category
        /// share "ic_apps.png", just as they share a text key, so the two get the same label and
        /// the same icon. Values are bare file names with a ".png" extension and no folder, so
        /// whatever loads them has to supply the location.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory, string>
            BackupCategoriesTypesImagesDictionary =
                new Dictionary<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory, string>
                {
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Apps_Category, "ic_apps.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.AppleAppList_Category, "ic_apps.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Audio_Category, "ic_audio.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.CallContacts_Category, "ic_call_and_contacts.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.DocFiles_Category, "ic_documents.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.HomeScreen_Category, "ic_homescreen.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Images_Category, "ic_images.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Messages_Category, "ic_messages.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Settings_Category, "ic_settings.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Videos_Category, "ic_videos.png"},
                    {SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.GalaxyWearable_Category, "ic_wear.png"}
                };

        /// <summary>
        /// Five categories, and membership is what counts here. A Contains test scans the List
        /// linearly, which costs nothing at this size. Settings_Category is here but not in
        /// BackupCategoriesShowCountSize, while Messages_Category, Images_Category, Videos_Category
        /// and GalaxyWearable_Category are in that list but not here. The two lists are
        /// independent, so a new category must be placed in each deliberately.
        /// </summary>
        public static readonly List<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory> BackupCategoriesHasResultDetailPage =
            new List<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory>
            {
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.CallContacts_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Apps_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Settings_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Audio_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.DocFiles_Category
            };

        /// <summary>
        /// Eight categories. HomeScreen_Category, Settings_Category and AppleAppList_Category are
        /// the three of the eleven categories in the category tables that are left out. Code that
        /// iterates this list, rather than testing membership, sees CallContacts_Category first and
        /// DocFiles_Category last. A List accepts duplicates without throwing, unlike the
        /// dictionaries, so an entry added twice goes unnoticed and appears twice in any iteration.
        /// </summary>
        public static readonly List<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory> BackupCategoriesShowCountSize =
            new List<SmartSwitchApp.Core.Models.BnRTypes.BnRCategory>
            {
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.CallContacts_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Messages_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Apps_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.GalaxyWearable_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Images_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Videos_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.Audio_Category,
                SmartSwitchApp.Core.Models.BnRTypes.BnRCategory.DocFiles_Category
            };

        /// <summary>
        /// Maps each of the three backup types Normal, Encrypt and TwoPhone to an icon name; for
        /// example, Encrypt gives "IconLock". Unlike the values in
        /// BackupCategoriesTypesImagesDictionary, these carry no file extension. A new BackupType
        /// needs an entry here, or an indexer lookup for it throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<SmartSwitchApp.Core.Models.BackupType, string>
            BackupTypeBasicIconDictionary = new Dictionary<SmartSwitchApp.Core.Models.BackupType, string>
            {
                {SmartSwitchApp.Core.Models.BackupType.Normal, "IconListNext"},
                {SmartSwitchApp.Core.Models.BackupType.Encrypt, "IconLock"},
                {SmartSwitchApp.Core.Models.BackupType.TwoPhone, "IconTwoPhone"}
            };

        /// <summary>
        /// Maps 42 culture names to each language's own name, written in its own script. The
        /// default string comparer is ordinal and case-sensitive, so "en-US" finds "English (US)",
        /// but "en-us" or a neutral name such as "en" finds nothing. Use TryGetValue or normalize
        /// the key first. Chinese, English, French, Portuguese and Spanish each appear under more
        /// than one region. Dictionary enumeration order is not guaranteed, so a list of languages
        /// built from this table should be sorted explicitly.
        /// </summary>
        public static readonly Dictionary<string, string> LanguageNameDictionary = new Dictionary<string, string>
        {
            {"ar-AE", "العربية"},
            {"bg-BG", "Български език"},
            {"zh-HK", "中文(香港繁體)"},
            {"zh-CN", "中文(简体)"},
            {"zh-TW", "中文(台灣繁體)"},
            {"hr-HR", "Hrvatski"},
            {"cs-CZ", "Čeština"},
            {"da-DK", "Dansk"},
            {"nl-NL", "Nederlands"},
            {"en-GB", "English (UK)"},
            {"en-US", "English (US)"},
            {"fi-FI", "suomi"},
            {"fr-CA", "Français(Canada)"},
            {"fr-FR", "Français(France)"},
            {"de-DE", "Deutsch"},
            {"el-GR", "Ελληνικά"},
            {"he-IL", "עברית"},
            {"hi-IN", "हिन्दी"},
            {"hu-HU", "Magyar"},
            {"id-ID", "Bahasa Indonesia"},
            {"it-IT", "Italiano"},
            {"ja-JP", "日本語"},
            {"ko-KR", "한국어"},
            {"ms-MY", "Bahasa Malaysia"},
            {"nb-NO", "Norsk"},
            {"pl-PL", "Polski"},
            {"pt-BR", "Português (Brasil)"},
            {"pt-PT", "Português(Portugal)"},
            {"ro-RO", "Română"},
            {"ru-RU", "Русский"},
            {"sk-SK", "Slovenský"},
            {"sl-SI", "Slovenščina"},
            {"es-MX", "Español (Latino America)"},
            {"es-ES", "Español"},
            {"sv-SE", "Svenska"},
            {"th-TH", "ภาษาไทย"},
            {"tr-TR", "Türkçe"},
            {"uk-UA", "українська"},
            {"vi-VN", "Tiếng Việt"},
            {"lt-LT", "Lietuvių"},
            {"lv-LV", "Latviešu"},
            {"et-EE", "Eesti"}
        };

        /// <summary>
        /// Fifty-one header keys in a List, which keeps insertion order. The order is mostly
        /// alphabetical but not wholly: "MNU_Date" follows "MNU_Department", "MNU_TelephoneNumber"
        /// follows "MNU_TitleName", and "MNU_NoItemSelected" comes last. If a caller pairs headers
        /// with values by index, sorting or inserting here shifts every later column. "MNU_Email"
        /// and "MNU_Memo" are also values in BackupItemTypeTranslationsDictionary, so the same key
        /// serves both as a header and as an item label.
        /// </summary>
        public static readonly List<string> CSVHeadersList = new List<string>
        {
            "MNU_Account",
            "MNU_Address",
            "MNU_AddrLocality",
            "MNU_AddrPOBox",
            "MNU_AddrRegion",
            "MNU_AddrStreet",
            "MNU_AddrZip",
            "MNU_Anniversary",
            "MNU_AssistantName",
            "MNU_AssistantTelephone",
            "MNU_Birthday",
            "MNU_BloodType",
            "MNU_Children",
            "MNU_Company",
            "MNU_Country",
            "MNU_CustomerID",
            "MNU_Department",
            "MNU_Date",
            "MNU_DetailHomepageName",
            "MNU_DetailPhoneName",
            "MNU_DisplayName",
            "MNU_Domestic",
            "MNU_Email",
            "MNU_ExtendedAddress",
            "MNU_FirstName",
            "MNU_GovernmentID",
            "MNU_Group",
            "MNU_Hobby",
            "MNU_ImageFile",
            "MNU_LastName",
            "MNU_Lunar",
            "MNU_Manager",
            "MNU_Memo",
            "MNU_Messenger",
            "MNU_MiddleName",
            "MNU_NameSuffix",
            "MNU_NickName",
            "MNU_Office",
            "MNU_OfficialTitle",
            "MNU_OwnedHouse",
            "MNU_Oversea",
            "MNU_ReadingName",
            "MNU_Solar",
            "MNU_SpeedDial",
            "MNU_Spouse",
            "MNU_TitleName",
            "MNU_TelephoneNumber",
            "MNU_TwoPhoneMode",
            "MNU_Type",
            "MNU_VoiceRecognition",
            "MNU_NoItemSelected"
        };

        /// <summary>
        /// Five application package names in reverse-domain form, held as plain strings. A Contains
        /// test uses the default string comparer, which is ordinal and case-sensitive, so a package
        /// name is found only on an exact match, including case.
        /// </summary>
        public static readonly List<string> ListIMApkPkgName = new List<string>
        {
            "jp.naver.line.android",
            "com.kakao.talk",
            "com.whatsapp",
            "com.tencent.mm",
            "com.viber.voip"
        };
    }
}
