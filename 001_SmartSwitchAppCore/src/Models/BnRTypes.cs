/*
 * Defines the numbering used for backup and restore: top-level categories, detailed item kinds and
 * UI item kinds, plus static arrays that assign item kinds to each category. Position inside each
 * array matters, because SortCriteria wraps every category array in an ItemTypeComparer that ranks
 * two kinds by their indices in it. Sorting with a category's comparer therefore reproduces that
 * array's order. The arrays are static initializers declared before SortCriteria, so they already
 * exist when its comparers capture them.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Microsoft.Win32;

namespace SmartSwitchApp.Core.Models
{
    public class BnRTypes
    {
		/******************************************************/
		public enum BnRCategory : int
		{
			/// <summary>
			/// CallContacts_Category is fixed at 1 and the rest count up from it: Messages 2,
			/// AppleAppList 3, Apps 4, GalaxyWearable 5, HomeScreen 6, Settings 7, Images 8, Videos
			/// 9, Audio 10, DocFiles 11. Inserting a member shifts every later value.
			/// </summary>
			None = 0,
			CallContacts_Category = 1,
			Messages_Category,
			AppleAppList_Category,
			Apps_Category,
			GalaxyWearable_Category,
			HomeScreen_Category,
			Settings_Category,
			Images_Category,
			Videos_Category,
			Audio_Category,
			DocFiles_Category,
			/// <summary>
			/// END_CATEGORY is 12, one past the last real category, so it can serve as an exclusive
			/// bound when looping from 1. It shares the value 12 with
			/// BnRCategoryEx.Images_Category_EX.
			/// </summary>
			END_CATEGORY
		};

		/// <summary>
		/// Each member is its BnRCategory counterpart plus four: Images 8 becomes 12, Videos 9
		/// becomes 13, Audio 10 becomes 14, DocFiles 11 becomes 15. Because 12 is also
		/// END_CATEGORY, casting Images_Category_EX to BnRCategory yields END_CATEGORY.
		/// </summary>
		public enum BnRCategoryEx : int
		{
			Images_Category_EX = 12,
			Videos_Category_EX = 13,
			Audio_Category_EX = 14,
			DocFiles_Category_EX = 15,
		};

		/*********************************************/
		public enum ItemType : int
		{
			/// <summary>
			/// Only Contact has an explicit value, and every later member is the previous one plus
			/// one. The numbers depend purely on position, so adding or moving a member renumbers
			/// everything after it, END_ITEM included.
			/// </summary>
			Contact = 0, //vCardV3.0
			ContactSetting, // xml
			BixbyCustomVoiceCreator, // Bixby App - sdk2_bvca_repository
			BixbyCustomVoiceCreatorENUS, // Bixby App - sdk2_bvca_repository
			FrequentlySearchedContacts, // Old S series phone Frq Contact
			ContactProfile, // profile Image
			Calendar, // vCalendarV2.0
			Task, // vCalendarV2.0
			SPlanner, // s_planner.xml
			ScheduleSetting, // schedule_setting.xml
			GmMessage, // gm_message.db
			Message, // msg.db
			Message_Restore,
			MessageSetting,
			MessageAppData, // app data > drmContent> Data > Private > DRMReportSent
			Memo, // memo.db
			SMemo, // smemo.dson , myfiledownload>SMemo2.zip
			TMemo, // smemo.dson >Attach
			SMemo2, // Attached Files or S Note
			TMemo2, // jpeg
			SNote, //jpeg, BgData , widgetData, snote.db,VoiceFiles
			SNote3,//jpeg, snote3.db
			NMemo, // nmemo.db
			QuavilorNotes,
			KidsMode, // KidsMode.zip
			SmartReminder, // SmartReminder.json
			KakaoTalk,
			Calllog, // calllog.vcf
			Logs,
			BnRCallLog,
			Apple_Blockedlist,
			CallogSetting, // call_log.xml
			CallUISetting,
			CallUISetting2,
			CallAssistant,
			DialerSetting,
			Alarm, // alarm.db
			Worldclock, // timezone.xml
			SBrowser, // sbrowser.zip
			SHealth, // shealth2
			SHealth2, 
			TVPlus,
			BlockChain_KeyStore,
			BlockChain_Wallet,
			KNoxPortal,
			KNoxMessenger,
			Onehand_Operation,
			KeysCafe,
			WonderLand,
			SoundAssistant,
			Pentastic,
			EdgeTouch,
			SAssistant_CHN,
			SecureWifi,
			SecureFolder_Self,
			SecureFolder_Restore,
			Adaptive_apps,
			WhatsApp,
			Line,
			Toss,
			SmartThings,
			FindMyMobile,
			LockStar,
			MultiStar,
			NotiStar,
			QuickStar,
			RegiStar,
			HomeUp,
			NavStar,
			ClockFace,
			ExpertRaw,
			Tips,
			RoutinePlus,
			NiceShot,
			EdgeLightingPlus,
			Calculator,
			QuavilorWallet,
			QuavilorMember,
			ThemePark,
			QuavilorFind,
			GlobalGoals,
			GalaxyWatchCurrent,
			GalaxyWatchBackup,
			WearablePlugin,
			Apple_VoiceMemo,
			Photo, // JPEG image
			Photo_Video, // VIDEO image
			Music,// MP3
			MusicSetting, // music.xml
			MusicSettingCHN,
			Video, // MP4 videos
			GalleryEvent,
			GallerySetting, // gallery.xml
			Gallerylocation,
			MediaSearch,
			GalleryPetService,
			Photo_Origin,
			Video_Origin,
			Usertag,
			QuavilorVoiceRecord,
			Podcast,
			Docs, // pdf, Html, ePub
			Others, // etc files
			VoiceMemo, // ums_storage
			Playlist, // Playlist
			Lyrics,
			EtcFile,
			EtcFolder,
			EBook,
			StoryAlbum,
			Application, // Apk
			ApkBlackList,
			ApkDenyList,
			AREmoji,
			PenUp,
			Email,
			Wallpaper, // wallpaper image
			HomeScreen, // system.xml
			LockScreen, // lockscreen_config.xml
			GalleryWidget, // gallerywidget.db
			ShortcutManager, // batch_iconmap.json
			DesktopLauncher, // com.android.launcher3.xml
			SNoteWidget, // widget> svnotewidget.jpeg, svnotewidget.jpeg.json
			DualClockWidget, // dualclockwidget.db
			LocationService, // LocationService.json
			WeatherService, // Weather_data.db
			DisabledApps, // package_status.xml
			DailyBoard, // ddaemon_settings.xml
			BixbyHome, // Bixby.pref
			ColorTheme, // merged_active_theme.xml
			WallpaperSetting, // setting.xml
			DirectDialWidget, // DirectDialWidget
			SmartSuggestions, // com.sec.android.app.clfsvc_preferences.xml
			Theme, // themestore_mirrored_preferences.xml, com.sec.android.app.secbrowsertheme_preferences_mirrored.xml
			DynamicLockScreen, // DynamicLockScreen settings
			MyPlaceWidget, // widget db file
			QuaviLorPass,
			Certificate,
			Bookmark,
			WiFi,
			HotSpotSetting,
			BlueTooth,
			BTList,
			Radio,
			MyFiles,
			NetworkStorage,
			GameLauncher,
			Camera,
			EditingAssets,
			CustomStickers,
			VideoPlayerSetting,
			BixbyVision,
			Studio,
			GalaxyStore,
			GalaxyThemes,
			AremojiSticker,
			AremojiSettings,
			PhotoEditorSetting,
			Adaptive_settings,
			InterpreterSetting,
			SVoiceSetting,
			RuneStone,
			PersonalDataCore,
			CMC,
			Preferences, // xml
			Network, // network_policy.xml
			Configuration, // configuration.xml
			Accessibility, // accessibility.xml
			Languages, // vconf_defaults.xml>Languages
			SafetySetting, // preferences.xml> safety setting
			PeopleStripe, // person_ranking.json
			CocktailBarService, // sem_panel_edge_settings.xml
			AODService, // aod_service.xml
			TaskEdgePanel, // conf_taskedge.xml
			AppsEdgePanel, // conf_secedge.xml
			Firewall, // usfw.xml
			SocialAppKey, // settings_key_applist.xml
			Shortcut3x3, // settings_key_shortcut.xml
			QuickPanel, // status_bar_settings.xml
			GlobalSettings, // system.xml
			Notification, // package_policy.xml
			Font, // secfont.xml
			DisplayManager, // displayset.xml
			ClipBoard, // clipboard.xml
			EdgeLighting, // edgelightingsetting.xml
			Ringtone, // sem_audio_settings.xml
			Location, // com.android.location.fused.xml
			DefaultApps, // appsetting_history.json
			Hotkey, // hotkey.xml
			ToolsEdgePanel, // toolaction.xml
			DeviceControls, //secme.xml
			EmergencySos, // power_off_settings.xml
			RuntimePermision, // RuntimePermissions.xml
			VideoCallEffects, // BnRPath.PkgName.SECMEDIT, VgMetaData.xml
			VolumeMonitor, // VolumeMonitor.xml
			PhotoScreenSaver, // PhotoScreenSaver.xml
			ContextEngine, // ContextEngine.xml
			StoreSticker, // StoreSticker
			ManageStorage, // manage_storage.xml
			ModesAndRoutines,
			SmartManager, // smart_manager.xml
			KnoxDo,
			CallandSMSBlockingList,
			SReminder,
			SReminderDebugMode,
			// Kinds the window names that the list above lacks.
			Clone,
			GalaxyWatch4,
			app_bigfile,
			appNoAPK,
			TYPE_HANDOFF_SETTING,
			TYPE_PHOTO_EXTERNAL,
			TYPE_VIDEO_EXTERNAL,
			Home_screen_settings_Folder_Win,
			Home_screen_settings_KidsHome,
			UsefulWallpaperApp,
			WallpaperSuggestion,
			SpecificApp1,
			I_CSV,
			LOCALSETTINGS_ITUNES,
			LOCALSETTINGS_ITUNESDRM,
			LOCALSETTINGS_HOTSPOT_PH_APP,
			APPLIST,
			IOS_APP,
			IPHONE_SETTING,
			IWORK_APP,
			IWORK_DATA,
			PIM_INFO,
			GOOGLECOUNT,
			WIDGET,
			GMAPS,
			MEMO_SSNOTE,
			MEMO_GALAXY_NOTE,
			MEMO_FAVORITE,
			MEMO_NOTE4,
			MEMO_NOTE5,
			MEMO_PENUP,
			MEMO_GOOGLE_KEEP,
			MEMO_GOOGLE_MEMO,

			/// <summary>
			/// fakeITEM comes after END_ITEM, so a test such as value &lt; END_ITEM excludes it
			/// along with END_ITEM itself.
			/// </summary>
			END_ITEM,
			fakeITEM
		};


		/*********************************************/
		public enum BnRUIItemType : int
		{
			/// <summary>
			/// This numbering is separate from ItemType, so casting between the two does not match
			/// like with like: UI_Contacts is 1, and (ItemType)1 is ContactSetting, not Contact.
			/// </summary>
			UI_None = 0,
			UI_Contacts = 1,
			UI_Splanner,
			UI_Messages,
			UI_Memo,
			UI_SMemo,
			UI_SNote,
			UI_KakaoTalk,
			UI_CallLogs,
			UI_Alarm,
			UI_Clock,
			UI_Internet,
			UI_SHealth,
			UI_Images,
			UI_Music,
			UI_Video,
			UI_Doc,
			UI_AREmoji,
			UI_Podcast,
			UI_Others,
			UI_PlayList,
			UI_Ringtone,
			UI_StoryAlbum,
			UI_VoiceMemo,
			UI_Application,
			UI_Email,
			UI_HomeScreen,
			UI_Wallpaper,
			UI_LockScreen,
			UI_App_Setting,
			UI_Bookmark,
			UI_Location,
			UI_Wifi,
			UI_Bluetooth,
			UI_Configurations,
			UI_Apps_Settings,
			UI_Network,
			UI_Preferences,
			UI_QuaviLorPass,
			UI_PenUp,
			UI_TVPlus,
			UI_Blockchain_KeyStore,
			UI_BlockChain_Wallet,
			UI_KNoxPortal,
			UI_KNoxMessenger,
			UI_Onehand_Operation,
			UI_RuneStone,
			UI_KeysCafe,
			UI_WonderLand,
			UI_SoundAssistant,
			UI_Pentastic,
			UI_EdgeTouch,
			UI_EtcFolder,
			UI_SAssistant_CHN,
			UI_SecureWifi,
			UI_SecureFolder_Self,
			UI_Adaptive_apps,
			UI_WhatsApp,
			UI_SmartThings,
			UI_FindMyMobile,
			UI_LockStar,
			UI_MultiStar,
			UI_NotiStar,
			UI_QuickStar,
			UI_RegiStar,
			UI_HomeUp,
			UI_NavStar,
			UI_ClockFace,
			UI_ExpertRaw,
			UI_Tips,
			UI_RoutinePlus,
			UI_NiceShot,
			UI_EdgeLightingPlus,
			UI_Calculator,
			UI_QuavilorWallet,
			UI_QuavilorMember,
			UI_ThemePark,
			UI_QuavilorFind,
			UI_GlobalGoals,
			UI_GalaxyWatchCurrent,
			UI_GalaxyWatchBackup,
			UI_WearablePlugin,
			UI_End
		};

		/******************************************************/
		public static ItemType[] ItemCategoryCallContacts { get; } = {
			ItemType.Calllog,
			ItemType.Logs,
			ItemType.BnRCallLog,
			ItemType.Apple_Blockedlist,
			ItemType.CallogSetting,
			ItemType.CallUISetting,
			ItemType.CallUISetting2,
			ItemType.CallAssistant,
			ItemType.DialerSetting,
			ItemType.Contact,
			ItemType.ContactSetting,
			ItemType.BixbyCustomVoiceCreator,
			ItemType.BixbyCustomVoiceCreatorENUS,
			ItemType.FrequentlySearchedContacts,
			ItemType.ContactProfile,
		};

		/// <summary>
		/// With this array's comparer, GmMessage at index 0 sorts before Message at index 1. Any
		/// unlisted kind, such as Photo, gets index -1 and sorts ahead of all of them.
		/// </summary>
		public static ItemType[] ItemCategoryMessages { get; } = {
			ItemType.GmMessage,
			ItemType.Message,
			ItemType.Message_Restore,
			ItemType.MessageSetting,
			ItemType.MessageAppData,
		}; //5

		/// <summary>
		/// Each kind's position is its sort rank under HomeScreen_Category, from Wallpaper first to
		/// MyPlaceWidget last.
		/// </summary>
		public static ItemType[] ItemCategoryHomeScreen { get; } = {
			ItemType.Wallpaper,
			ItemType.HomeScreen,
			ItemType.LockScreen,
			ItemType.GalleryWidget,
			ItemType.ShortcutManager,
			ItemType.DesktopLauncher,
			ItemType.SNoteWidget,
			ItemType.DualClockWidget,
			ItemType.LocationService,
			ItemType.WeatherService,
			ItemType.DisabledApps,
			ItemType.DailyBoard,
			ItemType.BixbyHome,
			ItemType.ColorTheme,
			ItemType.WallpaperSetting,
			ItemType.DirectDialWidget,
			ItemType.SmartSuggestions,
			ItemType.Theme,
			ItemType.DynamicLockScreen,
			ItemType.MyPlaceWidget,
		};

		/// <summary>
		/// Made of ItemPhoneSettings with Network inserted after Configuration, then
		/// ItemAppSettings in the same order, then WiFi, HotSpotSetting, BlueTooth and BTList, then
		/// ItemPersonalSettings. Those smaller arrays are separate copies, so a kind added to one
		/// of them must also be added here to be ranked by the Settings comparer.
		/// </summary>
		public static ItemType[] ItemCategorySettings { get; } = {
			ItemType.Configuration,
			ItemType.Network,
			ItemType.Accessibility,
			ItemType.Languages,
			ItemType.SafetySetting,
			ItemType.PeopleStripe,
			ItemType.CocktailBarService,
			ItemType.AODService,
			ItemType.TaskEdgePanel,
			ItemType.AppsEdgePanel,
			ItemType.Firewall,
			ItemType.SocialAppKey,
			ItemType.Shortcut3x3,
			ItemType.QuickPanel,
			ItemType.GlobalSettings,
			ItemType.Notification,
			ItemType.Font,
			ItemType.DisplayManager,
			ItemType.ClipBoard,
			ItemType.EdgeLighting,
			ItemType.Ringtone,
			ItemType.Location,
			ItemType.DefaultApps,
			ItemType.Hotkey,
			ItemType.ToolsEdgePanel,
			ItemType.DeviceControls,
			ItemType.EmergencySos,
			ItemType.RuntimePermision,
			ItemType.VideoCallEffects,
			ItemType.VolumeMonitor,
			ItemType.PhotoScreenSaver,
			ItemType.ContextEngine,
			ItemType.StoreSticker,
			ItemType.ManageStorage,
			ItemType.ModesAndRoutines,
			ItemType.SmartManager,
			ItemType.Radio, //App setting
			ItemType.MyFiles,
			ItemType.NetworkStorage,
			ItemType.GameLauncher,
			ItemType.Camera,
			ItemType.EditingAssets,
			ItemType.CustomStickers,
			ItemType.VideoPlayerSetting,
			ItemType.BixbyVision,
			ItemType.Studio,
			ItemType.GalaxyStore,
			ItemType.GalaxyThemes,
			ItemType.AremojiSticker,
			ItemType.AremojiSettings,
			ItemType.PhotoEditorSetting,
			ItemType.Adaptive_settings,
			ItemType.InterpreterSetting,
			ItemType.SVoiceSetting,
			ItemType.WiFi,
			ItemType.HotSpotSetting,
			ItemType.BlueTooth,
			ItemType.BTList,
			ItemType.RuneStone,
			ItemType.PersonalDataCore,
			ItemType.CMC
		};

		/// <summary>
		/// Calendar, Task, memo, note and alarm kinds are ranked here, under Apps_Category. The
		/// three APK kinds come last, so they sort after every other kind in the list.
		/// </summary>
		public static ItemType[] ItemCategoryApps { get; } = {
			ItemType.SecureFolder_Self,
			ItemType.SecureFolder_Restore,
			ItemType.Adaptive_apps,
			ItemType.WhatsApp,
			ItemType.Line,
			ItemType.Toss,
			ItemType.Calendar,
			ItemType.Task,
			ItemType.SPlanner,
			ItemType.SmartReminder,
			ItemType.ScheduleSetting,
			ItemType.Memo,
			ItemType.SMemo,
			ItemType.TMemo,
			ItemType.SMemo2,
			ItemType.TMemo2,
			ItemType.NMemo,
			ItemType.SNote,
			ItemType.SNote3,
			ItemType.QuavilorNotes,
			ItemType.Alarm,
			ItemType.Worldclock,
			ItemType.SBrowser,
			ItemType.SHealth,
			ItemType.SHealth2,
			ItemType.StoryAlbum,
			ItemType.AREmoji,
			ItemType.PenUp,
			ItemType.Email,
			ItemType.QuaviLorPass,
			ItemType.KidsMode,
			ItemType.KakaoTalk,
			ItemType.Bookmark,
			ItemType.Podcast,
			ItemType.EBook,
			ItemType.TVPlus,
			ItemType.BlockChain_KeyStore,
			ItemType.BlockChain_Wallet,
			ItemType.KNoxPortal,
			ItemType.KNoxMessenger,
			ItemType.Onehand_Operation,
			ItemType.KeysCafe,
			ItemType.WonderLand,
			ItemType.SoundAssistant,
			ItemType.Pentastic,
			ItemType.EdgeTouch,
			ItemType.SAssistant_CHN,
			ItemType.SecureWifi,
			ItemType.SmartThings,
			ItemType.FindMyMobile,
			ItemType.LockStar,
			ItemType.MultiStar,
			ItemType.NotiStar,
			ItemType.QuickStar,
			ItemType.RegiStar,
			ItemType.HomeUp,
			ItemType.NavStar,
			ItemType.ClockFace,
			ItemType.ExpertRaw,
			ItemType.Tips,
			ItemType.RoutinePlus,
			ItemType.NiceShot,
			ItemType.EdgeLightingPlus,
			ItemType.Calculator,
			ItemType.QuavilorWallet,
			ItemType.QuavilorMember,
			ItemType.ThemePark,
			ItemType.QuavilorFind,
			ItemType.GlobalGoals,
			//APK - Extra
			ItemType.Application,
			ItemType.ApkBlackList,
			ItemType.ApkDenyList
		};

		public static ItemType[] ItemCategoryGalaxyWearable { get; } = {
			ItemType.GalaxyWatchCurrent,
			ItemType.GalaxyWatchBackup,
			ItemType.WearablePlugin
		}; // 3

		/// <summary>
		/// GalleryEvent, Gallerylocation, MediaSearch and GalleryPetService also appear in
		/// ItemCategoryVideos, so one kind can belong to two categories.
		/// </summary>
		public static ItemType[] ItemCategoryImages { get; } = {
			ItemType.Photo,
			ItemType.Photo_Video,
			ItemType.GalleryEvent,
			ItemType.GallerySetting,
			ItemType.Gallerylocation,
			ItemType.MediaSearch,
			ItemType.GalleryPetService,
			ItemType.Usertag,
			ItemType.Photo_Origin,
		};

		/// <summary>
		/// A shared kind is ranked by its index in each array separately: GalleryEvent is at index
		/// 1 here but at 2 in ItemCategoryImages.
		/// </summary>
		public static ItemType[] ItemCategoryVideos { get; } = {
			ItemType.Video,
			ItemType.GalleryEvent,
			ItemType.Gallerylocation,
			ItemType.MediaSearch,
			ItemType.GalleryPetService,
			ItemType.Video_Origin,
		};

		public static ItemType[] ItemCategoryAudio { get; } = {
			ItemType.Music,
			ItemType.MusicSetting,
			ItemType.MusicSettingCHN,
			ItemType.Playlist,
			ItemType.Lyrics,
			ItemType.VoiceMemo,
			ItemType.Apple_VoiceMemo,
			ItemType.QuavilorVoiceRecord,
		};

		public static ItemType[] ItemCategoryDocFiles { get; } = {
			ItemType.Docs,
			ItemType.EtcFile,
			ItemType.EtcFolder,
			ItemType.Certificate,
			ItemType.Others,
		};

		/// <summary>
		/// Holds the same kinds, in the same order, as the run from Radio to SVoiceSetting inside
		/// ItemCategorySettings.
		/// </summary>
		public static ItemType[] ItemAppSettings { get; } = {
			ItemType.Radio,
			ItemType.MyFiles,
			ItemType.NetworkStorage,
			ItemType.GameLauncher,
			ItemType.Camera,
			ItemType.EditingAssets,
			ItemType.CustomStickers,
			ItemType.VideoPlayerSetting,
			ItemType.BixbyVision,
			ItemType.Studio,
			ItemType.GalaxyStore,
			ItemType.GalaxyThemes,
			ItemType.AremojiSticker,
			ItemType.AremojiSettings,
			ItemType.PhotoEditorSetting,
			ItemType.Adaptive_settings,
			ItemType.InterpreterSetting,
			ItemType.SVoiceSetting
		};

		/// <summary>
		/// Matches the opening run of ItemCategorySettings up to SmartManager, except that Network
		/// is absent.
		/// </summary>
		public static ItemType[] ItemPhoneSettings { get; } = {
			ItemType.Configuration,
			ItemType.Accessibility,
			ItemType.Languages,
			ItemType.SafetySetting,
			ItemType.PeopleStripe,
			ItemType.CocktailBarService,
			ItemType.AODService,
			ItemType.TaskEdgePanel,
			ItemType.AppsEdgePanel,
			ItemType.Firewall,
			ItemType.SocialAppKey,
			ItemType.Shortcut3x3,
			ItemType.QuickPanel,
			ItemType.GlobalSettings,
			ItemType.Notification,
			ItemType.Font,
			ItemType.DisplayManager,
			ItemType.ClipBoard,
			ItemType.EdgeLighting,
			ItemType.Ringtone,
			ItemType.Location,
			ItemType.DefaultApps,
			ItemType.Hotkey,
			ItemType.ToolsEdgePanel,
			ItemType.DeviceControls,
			ItemType.EmergencySos,
			ItemType.RuntimePermision,
			ItemType.VideoCallEffects,
			ItemType.VolumeMonitor,
			ItemType.PhotoScreenSaver,
			ItemType.ContextEngine,
			ItemType.StoreSticker,
			ItemType.ManageStorage,
			ItemType.ModesAndRoutines,
			ItemType.SmartManager
		};

		/// <summary>
		/// Holds the last three entries of ItemCategorySettings, in the same order.
		/// </summary>
		public static ItemType[] ItemPersonalSettings { get; } =
		{
			ItemType.RuneStone,
			ItemType.PersonalDataCore,
			ItemType.CMC
		};

		/// <summary>
		/// Builds a new array on every read by concatenating the image, video, audio and document
		/// lists without removing duplicates. That gives 9 + 6 + 8 + 5 = 28 entries, and the four
		/// gallery kinds shared by images and videos appear twice. Callers needing each kind once
		/// must dedupe the result themselves.
		/// </summary>
		public static ItemType[] ItemCategoryMultimediaFiles
		{
			get {
				return ItemCategoryImages
				   .Concat(ItemCategoryVideos)
				   .Concat(ItemCategoryAudio)
				   .Concat(ItemCategoryDocFiles).ToArray();
			}
		}

		/// <summary>
		/// Indexing with None, AppleAppList_Category or END_CATEGORY throws KeyNotFoundException,
		/// since they have no entry; TryGetValue returns false instead. This field must stay below
		/// the arrays, because static initializers run in textual order. If it ran first, the
		/// comparers would capture null arrays, and Array.IndexOf would throw ArgumentNullException
		/// on the first comparison.
		/// </summary>
		public static Dictionary<BnRCategory, Comparer<ItemType>> SortCriteria =
			new Dictionary<BnRCategory, Comparer<ItemType>>() {
				{ BnRCategory.CallContacts_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryCallContacts).CompareType) },
				{ BnRCategory.Messages_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryMessages).CompareType) },
				{ BnRCategory.HomeScreen_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryHomeScreen).CompareType) },
				{ BnRCategory.Settings_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategorySettings).CompareType) },
				{ BnRCategory.Apps_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryApps).CompareType) },
				{ BnRCategory.GalaxyWearable_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryGalaxyWearable).CompareType) },
				{ BnRCategory.Images_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryImages).CompareType) },
				{ BnRCategory.Videos_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryVideos).CompareType) },
				{ BnRCategory.Audio_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryAudio).CompareType) },
				{ BnRCategory.DocFiles_Category, Comparer<ItemType>.Create(new ItemTypeComparer(ItemCategoryDocFiles).CompareType) },
			};

    }

	/// <summary>
	/// Holds only a reference to the ranking array, so changing that array's elements alters later
	/// comparisons.
	/// </summary>
	public class ItemTypeComparer
    {
		/// <summary>
		/// The field is public and can be reassigned; each comparison reads whichever array it
		/// refers to at that moment.
		/// </summary>
		public BnRTypes.ItemType[] listItemType;

		public ItemTypeComparer(BnRTypes.ItemType[] listItemType)
        {
			this.listItemType = listItemType;
        }

		/// <summary>
		/// Returns -1, 0 or 1 from the two indices. A kind absent from the array gets -1, so it
		/// sorts before every listed kind and ties with other absent kinds. Against
		/// ItemCategoryMessages, Photo (-1) versus GmMessage (0) gives -1, and Photo versus Video
		/// gives 0. Each call runs two linear searches over the array.
		/// </summary>
		public int CompareType(BnRTypes.ItemType item1, BnRTypes.ItemType item2)
        {
			int idx1 = Array.IndexOf(listItemType, item1);
			int idx2 = Array.IndexOf(listItemType, item2);
			if (idx1 > idx2)
				return 1;
			if (idx1 < idx2)
				return -1;
			return 0;
        }
	}
}
