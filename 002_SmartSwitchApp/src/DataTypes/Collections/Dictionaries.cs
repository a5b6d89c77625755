using System;
using System.Collections.Generic;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.OutlookSync;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.ViewModels.Sync;
using SmartSwitchApp.Views.Backup.DetailPages;
using SmartSwitchApp.Views.Backup.Result;
using SmartSwitchApp.Views.Restore;

namespace SmartSwitchApp.DataTypes.Collections
{
    /// <summary>
    /// Dictionaries with internal data.
    /// </summary>
    public static class Dictionaries
    {
        /// <summary>
        /// Category enum to page type dictionary.
        /// </summary>
        public static readonly Dictionary<BnRCategory, Type> BackupCategoriesTypesToPageTypeDictionary = new()
        {
            { BnRCategory.Apps, typeof(AppsDetailPage) },
            { BnRCategory.Audios, typeof(AudioDetailPage) },
            { BnRCategory.Contacts, typeof(CallAndContactsDetailPage) },
            { BnRCategory.Documents, typeof(DocumentsAndFilesDetailPage) },
            { BnRCategory.Settings, typeof(SettingsDetailPage) },
        };

        /// <summary>
        /// Category enum to failed page type dictionary.
        /// </summary>
        public static readonly Dictionary<BnRCategory, Type> BackupCategoriesTypesToFailedPageTypeDictionary = new()
        {
            { BnRCategory.Apps, typeof(AppsFailedDetailPage) },
            { BnRCategory.Audios, typeof(AudioFailedDetailPage) },
            { BnRCategory.Contacts, typeof(CallAndContactsFailedDetailPage) },
            { BnRCategory.Documents, typeof(DocumentsAndFilesFailedDetailPage) },
            { BnRCategory.Settings, typeof(SettingsFailedDetailPage) },
        };
        /// <summary>
        /// Status enum to page type dictionary.
        /// </summary>
        public static readonly Dictionary<BackupStatusType, Type> BackupStatusTypeToPageTypeDictionary = new()
        {
            { BackupStatusType.Success, typeof(SuccessBackupPage) },
            { BackupStatusType.BackupFailed, typeof(FailedBackupPage) },
            { BackupStatusType.BackupIncomplete, typeof(FailedBackupPage) },
            { BackupStatusType.NotFinished, typeof(FailedBackupPage) },
        };
        /// <summary>
        /// Category enum to page type dictionary.
        /// </summary>
        public static readonly Dictionary<BnRCategory, Type> RestoreCategoriesTypesToPageTypeDictionary = new()
        {
            { BnRCategory.Contacts, typeof(RestoreCallAndContactPage) },
            { BnRCategory.Messages, typeof(RestoreMessagePage) },
            { BnRCategory.Apps, typeof(RestoreAppsPage) },
            { BnRCategory.HomeScreen, typeof(RestoreHomescreenPage) },
            { BnRCategory.Settings, typeof(RestoreSettingPage) },
            { BnRCategory.Images, typeof(RestoreImagesPage) },
            { BnRCategory.Videos, typeof(RestoreVideosPage) },
            { BnRCategory.Audios, typeof(RestoreAudiosPage) },
            { BnRCategory.Documents, typeof(RestoreDocumentsAndFilesPage) },
            { BnRCategory.Wearable, typeof(RestoreWearablePage) }
        };
        /// <summary>
        /// Maps every item kind to the record that describes it. Each record repeats its own key as
        /// the first argument, so the key and the record's first argument must always match; a
        /// mismatch would let a lookup by one kind return the description of another.
        /// </summary>
        public static readonly Dictionary<ItemType, BnRItemType> ItemTypesToBnRItemTypesDictionary = new()
        {
            {ItemType.Contacts, new BnRItemType(ItemType.Contacts, BnRCategory.Contacts, BnRUIItemType.Contact, "Contacts", "Contacts", "MNU_Contact".GetLocalized(), "Contact\\", "Contacts\\")},
            {ItemType.ContactSetting, new BnRItemType(ItemType.ContactSetting, BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "ContactSetting", "ContactSetting", "ContactSetting", "ContactSetting.ebk", "")},
            {ItemType.BixbyCustomVoiceCreator , new BnRItemType(ItemType.BixbyCustomVoiceCreator , BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator.ebk" , "")},
            {ItemType.BixbyCustomVoiceCreatorENUS , new BnRItemType(ItemType.BixbyCustomVoiceCreatorENUS , BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS.ebk" , "")},
            {ItemType.FrequentlySearchedContacts, new BnRItemType(ItemType.FrequentlySearchedContacts, BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "FrequentlySearchedContacts", "FrequentlySearchedContacts", "FrequentlySearchedContacts" , "FrequentlySearchedContacts.ebk", "" )},
            {ItemType.ContactProfile , new BnRItemType(ItemType.ContactProfile , BnRCategory.Contacts, BnRUIItemType.DefaultHidden,"ContactProfile", "ContactProfile", "ContactProfile" , "ContactProfile.ebk", "" )},
            {ItemType.Calendar, new BnRItemType(ItemType.Calendar, BnRCategory.Apps, BnRUIItemType.Calendar, "Calendar", "Calendar", "MNU_Calendar1".GetLocalized(), "", "")},
            {ItemType.Task, new BnRItemType(ItemType.Task, BnRCategory.Apps, BnRUIItemType.Calendar, "Task", "Task", "MNUask", "MSGoDoNotice", "")},
            {ItemType.SPlanner, new BnRItemType(ItemType.SPlanner, BnRCategory.Apps, BnRUIItemType.Calendar, "SPlanner", "SPlanner", "MNU_Calendar1".GetLocalized(), "SPlanner\\", "SPlanner\\")},
            {ItemType.ScheduleSetting , new BnRItemType(ItemType.ScheduleSetting , BnRCategory.Apps, BnRUIItemType.DefaultHidden,"ScheduleSetting", "ScheduleSetting", "ScheduleSetting" , "ScheduleSetting.ebk", "" )},
            {ItemType.GmMessage, new BnRItemType(ItemType.GmMessage, BnRCategory.Messages, BnRUIItemType.Message, "GmMessage", "GmMessage", "MNU_Message".GetLocalized(), "GmMessage\\", "GmMessage\\")},
            {ItemType.Message, new BnRItemType(ItemType.Message, BnRCategory.Messages, BnRUIItemType.Message, "Message", "Message", "MNU_Message".GetLocalized(), "Message\\", "Message\\")},
            {ItemType.Message_Restore, new BnRItemType(ItemType.Message_Restore , BnRCategory.Messages, BnRUIItemType.DefaultHidden,"Message_Restore", "Message_Restore", "MNU_Message".GetLocalized(), "Message\\", "Message\\")},
            {ItemType.MessageSetting, new BnRItemType(ItemType.MessageSetting, BnRCategory.Messages, BnRUIItemType.DefaultHidden, "MessageSetting", "MessageSetting", "MessageSetting", "MessageSetting.ebk", "")},
            {ItemType.MessageAppData , new BnRItemType(ItemType.MessageAppData , BnRCategory.Messages, BnRUIItemType.DefaultHidden,"MessageAppData" , "MessageAppData" , "MessageAppData" , "MessageAppData.ebk" , "" )},
            {ItemType.Memo, new BnRItemType(ItemType.Memo, BnRCategory.Apps, BnRUIItemType.Memo, "Memo", "Memo", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SMemo, new BnRItemType(ItemType.SMemo, BnRCategory.Apps, BnRUIItemType.SMemo, "SMemo", "SMemo", "MNU_SMemo".GetLocalized(), "", "")},
            {ItemType.TMemo, new BnRItemType(ItemType.TMemo, BnRCategory.Apps, BnRUIItemType.Memo, "TMemo", "TMemo", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SMemo2, new BnRItemType(ItemType.SMemo2, BnRCategory.Apps, BnRUIItemType.SMemo, "SMemo2", "SMemo2", "MNU_SMemo".GetLocalized(), "", "")},
            {ItemType.TMemo2, new BnRItemType(ItemType.TMemo2, BnRCategory.Apps, BnRUIItemType.Memo, "TMemo2", "TMemo2", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SNote, new BnRItemType(ItemType.SNote, BnRCategory.Apps, BnRUIItemType.SNote, "SNote", "SNote", "MNU_SNote".GetLocalized(), "", "")},
            {ItemType.SNote3, new BnRItemType(ItemType.SNote3, BnRCategory.Apps, BnRUIItemType.SNote, "SNote3", "SNote3", "MNU_SNote".GetLocalized(), "", "")},
            {ItemType.NMemo, new BnRItemType(ItemType.NMemo, BnRCategory.Apps, BnRUIItemType.Memo, "NMemo", "NMemo", "MNU_Memo".GetLocalized(), "NMemo\\", "")},
            {ItemType.SamsungNotes, new BnRItemType(ItemType.SamsungNotes, BnRCategory.Apps, BnRUIItemType.Memo, "SamsungNotes", "SamsungNotes", "MNU_NewSamsungNotes".GetLocalized(), "", "")},
            {ItemType.KidsMode, new BnRItemType(ItemType.KidsMode, BnRCategory.Apps, BnRUIItemType.Settings, "KidsMode", "KidsMode", "MNU_Kidsmode".GetLocalized(), "KidsMode.ebk", "")},
            {ItemType.SmartReminder, new BnRItemType(ItemType.SmartReminder, BnRCategory.Apps, BnRUIItemType.Settings, "SmartReminder", "SmartReminder", "MNU_Reminder".GetLocalized(), "SmartReminder.ebk", "")},
            {ItemType.KakaoTalk, new BnRItemType(ItemType.KakaoTalk, BnRCategory.Apps, BnRUIItemType.KakaoTalk, "KakaoTalk", "KakaoTalk", "MNU_KakaoTalk".GetLocalized(), "", "")},
            {ItemType.Calllog, new BnRItemType(ItemType.Calllog, BnRCategory.Contacts, BnRUIItemType.Logs, "Calllog", "Calllog", "MNU_CallLog1".GetLocalized(), "Calllog.ebk", "Calllog.scl")},
            {ItemType.Logs, new BnRItemType(ItemType.Logs, BnRCategory.Contacts, BnRUIItemType.Logs, "Logs", "Logs", "MNU_CallLog1".GetLocalized(), "Calllog.bk", "")},
            {ItemType.BnRCallLog , new BnRItemType(ItemType.BnRCallLog , BnRCategory.Contacts, BnRUIItemType.Logs,"BnRCallLog", "BnRCallLog" , "MNU_CallLog1".GetLocalized(), "Calllog.bk", "" )},
            {ItemType.Blockedlist , new BnRItemType(ItemType.Blockedlist , BnRCategory.Contacts, BnRUIItemType.DefaultHidden,"Blockedlist", "Blockedlist" , "MNU_Blockedlist".GetLocalized(), "", "" )},
            {ItemType.CallogSetting, new BnRItemType(ItemType.CallogSetting, BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "CallogSetting", "CallogSetting", "CallogSetting", "CallogSetting.ebk", "")},
            {ItemType.CallUI_Setting , new BnRItemType(ItemType.CallUI_Setting , BnRCategory.Contacts, BnRUIItemType.DefaultHidden,"CallUI_Setting" , "CallUI_Setting" , "CallUI_Setting" , "CallUI_Setting.bk" , "" )},
            {ItemType.CallUI_Setting2 , new BnRItemType(ItemType.CallUI_Setting2 , BnRCategory.Contacts, BnRUIItemType.DefaultHidden,"CallUI_Setting2", "CallUI_Setting2", "CallUI_Setting2", "CallUI_Setting2.bk" , "" )},
            {ItemType.CallAssistant , new BnRItemType(ItemType.CallAssistant , BnRCategory.Contacts, BnRUIItemType.DefaultHidden,"CallAssistant", "CallAssistant", "CallAssistant", "CallAssistant.bk" , "" )},
            {ItemType.DialerSetting, new BnRItemType(ItemType.DialerSetting, BnRCategory.Contacts, BnRUIItemType.DefaultHidden, "DialerSetting", "DialerSetting", "DialerSetting", "DialerSetting.ebk", "")},
            {ItemType.Alarm, new BnRItemType(ItemType.Alarm, BnRCategory.Apps, BnRUIItemType.Alarm, "Alarm", "Alarm", "MNU_Alarm".GetLocalized(), "Alarm.ebk", "Alarm.sal")},
            {ItemType.Worldclock, new BnRItemType(ItemType.Worldclock, BnRCategory.Apps, BnRUIItemType.WorldClock, "Worldclock", "Worldclock", "Worldclock", "Worldclock.ebk", "")},
            {ItemType.SBrowser, new BnRItemType(ItemType.SBrowser, BnRCategory.Apps, BnRUIItemType.Browser, "SBrowser", "SBrowser", "MNU_Internet".GetLocalized(), "SBrowser.ebk", "")},
            {ItemType.SHealth, new BnRItemType(ItemType.SHealth, BnRCategory.Apps, BnRUIItemType.SamsungHealth, "SHealth", "SHealth", "MNU_SamsungHealth".GetLocalized(), "SHealth.ebk", "SHealth.ssh")},
            {ItemType.SHealth2, new BnRItemType(ItemType.SHealth2, BnRCategory.Apps, BnRUIItemType.SamsungHealth, "SHealth2", "SHealth2", "MNU_SamsungHealth".GetLocalized(), "SHealth2.ebk", "")},
            {ItemType.TVPlus, new BnRItemType(ItemType.TVPlus, BnRCategory.Apps, BnRUIItemType.TVPlus, "TVPlus", "TVPlus", "MNUVPlus", "TVPlus.ebk", "" )},
            {ItemType.BlockChain_KeyStore, new BnRItemType(ItemType.BlockChain_KeyStore, BnRCategory.Apps, BnRUIItemType.BlockChainKeyStore, "BlockChain_KeyStore", "BlockChain_KeyStore", "MNU_BlockChain_KeyStore".GetLocalized(), "BlockChain_KeyStore.ebk", "")},
            {ItemType.BlockChain_Wallet, new BnRItemType(ItemType.BlockChain_Wallet, BnRCategory.Apps,BnRUIItemType.BlockChainWallet, "BlockChain_Wallet", "BlockChain_Wallet", "MNU_BlockChain_Wallet".GetLocalized(), "BlockChain_Wallet.ebk", "")},
            {ItemType.KNoxPortal, new BnRItemType(ItemType.KNoxPortal, BnRCategory.Apps, BnRUIItemType.KnoxPortal, "KNoxPortal", "KNoxPortal", "MNU_KNoxPortal".GetLocalized(), "KNoxPortal.ebk", "")},
            {ItemType.KNoxMessenger, new BnRItemType(ItemType.KNoxMessenger, BnRCategory.Apps, BnRUIItemType.KnoxMessenger, "KNoxMessenger", "KNoxMessenger", "MNU_KNoxMessenger".GetLocalized(), "KNoxMessenger", "")},
            {ItemType.Onehand_Operation, new BnRItemType(ItemType.Onehand_Operation, BnRCategory.Apps, BnRUIItemType.OnehandOperation, "Onehand_Operation", "Onehand_Operation", "MNU_Onehand_Operation".GetLocalized(), "Onehand_Operation.ebk", "")},
            {ItemType.KeysCafe, new BnRItemType(ItemType.KeysCafe, BnRCategory.Apps, BnRUIItemType.KeysCafe, "KeysCafe", "KeysCafe", "MNU_KeysCafe".GetLocalized(), "KeysCafe.ebk", "")},
            {ItemType.WonderLand, new BnRItemType(ItemType.WonderLand, BnRCategory.Apps, BnRUIItemType.WonderLand, "WonderLand", "WonderLand", "MNU_WonderLand".GetLocalized(), "WonderLand.ebk", "")},
            {ItemType.SoundAssistant, new BnRItemType(ItemType.SoundAssistant, BnRCategory.Apps, BnRUIItemType.SoundAssistant, "SoundAssistant", "SoundAssistant", "MNU_SoundAssistant".GetLocalized(), "SoundAssistant.ebk", "")},
            {ItemType.Pentastic, new BnRItemType(ItemType.Pentastic, BnRCategory.Apps, BnRUIItemType.Pentastic, "Pentastic", "Pentastic", "MNU_Pentastic".GetLocalized(), "Pentastic.ebk", "")},
            {ItemType.EdgeTouch, new BnRItemType(ItemType.EdgeTouch, BnRCategory.Apps, BnRUIItemType.EdgeTouch, "EdgeTouch", "EdgeTouch", "MNU_EdgeTouch".GetLocalized(), "EdgeTouch.ebk", "")},
            {ItemType.SAssistant, new BnRItemType(ItemType.SAssistant, BnRCategory.Apps, BnRUIItemType.SAssistant, "SAssistant", "SAssistant", "MNU_SAssistant_CHN".GetLocalized(), "SAssistant.ebk", "")},
            {ItemType.SecureWifi, new BnRItemType(ItemType.SecureWifi, BnRCategory.Apps, BnRUIItemType.SecureWifi, "SecureWifi", "SecureWifi", "MNU_SecureWifi".GetLocalized(), "SecureWifi.ebk", "")},
            {ItemType.SecureFolder_Self, new BnRItemType(ItemType.SecureFolder_Self, BnRCategory.Apps, BnRUIItemType.SecureFolder, "SecureFolder_Self", "SecureFolder_Self", "MNU_SecureFolder_Self".GetLocalized(), "SecureFolder_Self.ebk", "")},
            {ItemType.SecureFolder_Restore, new BnRItemType(ItemType.SecureFolder_Restore, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "SecureFolder_Restore", "SecureFolder_Self", "MNU_SecureFolder_Self".GetLocalized(), "SecureFolder_Self.ebk", "")},
            {ItemType.Adaptive_apps , new BnRItemType(ItemType.Adaptive_apps , BnRCategory.Apps, BnRUIItemType.AdaptiveApps,"Adaptive_apps", "Adaptive_apps", "MNU_Adaptive_apps".GetLocalized(), "Adaptive_apps.ebk", "")},
            {ItemType.WhatsApp, new BnRItemType(ItemType.WhatsApp, BnRCategory.Apps, BnRUIItemType.WhatsApp, "WhatsApp", "WhatsApp", "MNU_WhatsApp".GetLocalized(), "WhatsApp.ebk", "")},
            {ItemType.Line, new BnRItemType(ItemType.Line, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "Line", "Line", "Line", "Line.ebk", "")},
            {ItemType.Toss, new BnRItemType(ItemType.Toss, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "Toss", "Toss", "Toss" , "Toss.ebk", "")},
            {ItemType.SmartThings, new BnRItemType(ItemType.SmartThings, BnRCategory.Apps, BnRUIItemType.SmartThings, "SmartThings", "SmartThings", "MNU_SmartThings".GetLocalized(), "SmartThings.ebk", "")},
            {ItemType.FindMyMobile, new BnRItemType(ItemType.FindMyMobile, BnRCategory.Apps, BnRUIItemType.FindMyMobile, "FindMyMobile", "FindMyMobile", "MNU_FindMyMobile".GetLocalized(), "FindMyMobile.ebk", "")},
            {ItemType.LockStar, new BnRItemType(ItemType.LockStar, BnRCategory.Apps, BnRUIItemType.LockStar, "LockStar", "LockStar", "MNU_LockStar".GetLocalized(), "LockStar.ebk", "")},
            {ItemType.MultiStar, new BnRItemType(ItemType.MultiStar, BnRCategory.Apps, BnRUIItemType.MultiStar, "MultiStar", "MultiStar", "MNU_MultiStar".GetLocalized(), "MultiStar.ebk", "")},
            {ItemType.NotiStar, new BnRItemType(ItemType.NotiStar, BnRCategory.Apps, BnRUIItemType.NotiStar, "NotiStar", "NotiStar", "MNU_NotiStar".GetLocalized(), "NotiStar.ebk", "")},
            {ItemType.QuickStar, new BnRItemType(ItemType.QuickStar, BnRCategory.Apps, BnRUIItemType.QuickStar, "QuickStar", "QuickStar", "MNU_QuickStar".GetLocalized(), "QuickStar.ebk", "")},
            {ItemType.RegiStar, new BnRItemType(ItemType.RegiStar, BnRCategory.Apps, BnRUIItemType.RegiStar, "RegiStar", "RegiStar", "MNU_RegiStar".GetLocalized(), "RegiStar.ebk", "")},
            {ItemType.HomeUp, new BnRItemType(ItemType.HomeUp, BnRCategory.Apps, BnRUIItemType.HomeUp, "HomeUp", "HomeUp", "MNU_HomeUp".GetLocalized(), "HomeUp.ebk", "")},
            {ItemType.NavStar, new BnRItemType(ItemType.NavStar, BnRCategory.Apps, BnRUIItemType.NavStar, "NavStar", "NavStar", "MNU_NavStar".GetLocalized(), "NavStar.ebk", "")},
            {ItemType.ClockFace, new BnRItemType(ItemType.ClockFace, BnRCategory.Apps, BnRUIItemType.ClockFace, "ClockFace", "ClockFace", "MNU_ClockFace".GetLocalized(), "ClockFace.ebk", "")},
            {ItemType.ExpertRaw, new BnRItemType(ItemType.ExpertRaw, BnRCategory.Apps, BnRUIItemType.ExpertRaw, "ExpertRaw", "ExpertRaw", "MNU_ExpertRaw".GetLocalized(), "ExpertRaw.ebk", "")},
            {ItemType.Tips, new BnRItemType(ItemType.Tips, BnRCategory.Apps, BnRUIItemType.Tips, "Tips", "Tips", "MNU_Tips".GetLocalized(), "Tips.ebk", "")},
            {ItemType.RoutinePlus, new BnRItemType(ItemType.RoutinePlus, BnRCategory.Apps, BnRUIItemType.RoutinePlus, "RoutinePlus", "RoutinePlus", "MNU_RoutinePlus".GetLocalized(), "RoutinePlus.ebk", "")},
            {ItemType.NiceShot, new BnRItemType(ItemType.NiceShot, BnRCategory.Apps, BnRUIItemType.NiceShot, "NiceShot", "NiceShot", "MNU_NiceShot".GetLocalized(), "NiceShot.ebk", "")},
            {ItemType.EdgeLightingPlus, new BnRItemType(ItemType.EdgeLightingPlus, BnRCategory.Apps, BnRUIItemType.EdgeLightingPlus, "EdgeLightingPlus", "EdgeLightingPlus", "MNU_EdgeLightingPlus".GetLocalized(), "EdgeLightingPlus.ebk", "")},
            {ItemType.Calculator, new BnRItemType(ItemType.Calculator, BnRCategory.Apps, BnRUIItemType.Calculator, "Calculator", "Calculator", "MNU_Calculator".GetLocalized(), "Calculator.ebk", "")},
            {ItemType.SamsungWallet, new BnRItemType(ItemType.SamsungWallet, BnRCategory.Apps, BnRUIItemType.SamsungWallet, "SamsungWallet", "SamsungWallet", "MNU_SamsungWallet".GetLocalized(), "SamsungWallet.ebk", "")},
            {ItemType.SamsungMember, new BnRItemType(ItemType.SamsungMember, BnRCategory.Apps, BnRUIItemType.SamsungMember, "SamsungMember", "SamsungMember", "MNU_SamsungMember".GetLocalized(), "SamsungMember.ebk", "")},
            {ItemType.ThemePark, new BnRItemType(ItemType.ThemePark, BnRCategory.Apps, BnRUIItemType.ThemePark, "ThemePark", "ThemePark", "MNU_ThemePark".GetLocalized(), "ThemePark.ebk", "")},
            {ItemType.SamsungFind, new BnRItemType(ItemType.SamsungFind, BnRCategory.Apps, BnRUIItemType.SamsungFind, "SamsungFind", "SamsungFind", "MNU_SamsungFind".GetLocalized(), "SamsungFind.ebk", "")},
            {ItemType.GlobalGoals, new BnRItemType(ItemType.GlobalGoals, BnRCategory.Apps, BnRUIItemType.GlobalGoals, "GlobalGoals", "GlobalGoals", "MNU_GlobalGoals".GetLocalized(), "GlobalGoals.ebk", "")  },
            {ItemType.GalaxyWatchCurrent, new BnRItemType(ItemType.GalaxyWatchCurrent, BnRCategory.Wearable, BnRUIItemType.GalaxyWatchCurrent, "GalaxyWatchCurrent", "GalaxyWatchCurrent", "GalaxyWatchCurrent".GetLocalized(), "GalaxyWatchCurrent.ebk", "")},
            {ItemType.GalaxyWatchBackup, new BnRItemType(ItemType.GalaxyWatchBackup, BnRCategory.Wearable, BnRUIItemType.GalaxyWatchBackup, "GalaxyWatchBackup", "GalaxyWatchBackup", "GalaxyWatchBackup".GetLocalized(), "GalaxyWatchBackup.ebk", "")},
            {ItemType.WearablePlugin, new BnRItemType(ItemType.WearablePlugin, BnRCategory.Wearable, BnRUIItemType.WearableApp, "WearablePlugin", "WearablePlugin", "MNU_Plugin".GetLocalized(), "WearablePlugin.ebk", "")},
            {ItemType.Apple_VoiceMemo, new BnRItemType(ItemType.Apple_VoiceMemo, BnRCategory.Audios, BnRUIItemType.Apple, "Apple_VoiceMemo", "Apple_VoiceMemo", "MNU_VoiceMemo".GetLocalized(), "", "")},
            {ItemType.Photo, new BnRItemType(ItemType.Photo, BnRCategory.Images, BnRUIItemType.PhotosAndVideo, "Photo", "Photo", "MNU_Image1".GetLocalized(), "", "")},
            {ItemType.Music, new BnRItemType(ItemType.Music, BnRCategory.Audios, BnRUIItemType.Music, "Music", "Music", "MNU_Music".GetLocalized(), "", "")},
            {ItemType.MusicSetting, new BnRItemType(ItemType.MusicSetting, BnRCategory.Audios, BnRUIItemType.DefaultHidden, "MusicSetting", "MusicSetting", "MusicSetting", "MusicSetting.ebk", "")},
            {ItemType.MusicSettingCHN, new BnRItemType(ItemType.MusicSettingCHN, BnRCategory.Audios, BnRUIItemType.DefaultHidden, "MusicSettingCHN", "MusicSettingCHN", "MusicSettingCHN", "MusicSettingCHN.ebk", "")},
            {ItemType.Video, new BnRItemType(ItemType.Video, BnRCategory.Videos, BnRUIItemType.Video, "Video", "Video", "MNU_Video".GetLocalized(), "", "")},
            {ItemType.GalleryEvent, new BnRItemType(ItemType.GalleryEvent, BnRCategory.Images, BnRUIItemType.DefaultHidden, "GalleryEvent", "GalleryEvent", "GalleryEvent", "GalleryEvent.ebk", "")},
            {ItemType.GallerySetting, new BnRItemType(ItemType.GallerySetting, BnRCategory.Images, BnRUIItemType.DefaultHidden, "GallerySetting", "GallerySetting", "GallerySetting", "GallerySetting.ebk", "")},
            {ItemType.Gallerylocation, new BnRItemType(ItemType.Gallerylocation, BnRCategory.Images, BnRUIItemType.DefaultHidden, "Gallerylocation", "Gallerylocation", "Gallerylocation", "Gallerylocation.ebk", "")},
            {ItemType.MediaSearch , new BnRItemType(ItemType.MediaSearch , BnRCategory.Images, BnRUIItemType.DefaultHidden, "MediaSearch", "MediaSearch", "MediaSearch" , "MediaSearch.ebk", "")},
            {ItemType.GalleryPetService, new BnRItemType(ItemType.GalleryPetService, BnRCategory.Images, BnRUIItemType.DefaultHidden, "GalleryPetService", "GalleryPetService", "GalleryPetService", "GalleryPetService.ebk", "")},
            {ItemType.Photo_Origin, new BnRItemType(ItemType.Photo_Origin, BnRCategory.Images, BnRUIItemType.DefaultHidden, "Photo_Origin", "Photo_Origin", "Photo_Origin", "Photo_Origin.ebk", "")},
            {ItemType.Video_Origin, new BnRItemType(ItemType.Video_Origin, BnRCategory.Videos, BnRUIItemType.DefaultHidden, "Video_Origin", "Video_Origin", "Video_Origin", "Video_Origin.ebk", "")},
            {ItemType.Usertag, new BnRItemType(ItemType.Usertag, BnRCategory.Images, BnRUIItemType.DefaultHidden, "Usertag", "Usertag", "Usertag", "Usertag.ebk", "")  },
            {ItemType.SamsungVoiceRecord, new BnRItemType(ItemType.SamsungVoiceRecord, BnRCategory.Audios, BnRUIItemType.DefaultHidden, "SamsungVoiceRecord", "SamsungVoiceRecord", "SamsungVoiceRecord", "SamsungVoiceRecord.ebk", "")},
            {ItemType.Podcast, new BnRItemType(ItemType.Podcast, BnRCategory.Apps, BnRUIItemType.Podcast, "Podcast", "Podcast", "MNU_Podcast".GetLocalized(), "", "")},
            {ItemType.Docs, new BnRItemType(ItemType.Docs, BnRCategory.Documents, BnRUIItemType.Documents, "Docs", "Docs","MNU_Docs".GetLocalized(), "", "")},
            {ItemType.Others, new BnRItemType(ItemType.Others, BnRCategory.Documents, BnRUIItemType.Others, "Others", "Others", "MSG_OtherContentFiles".GetLocalized(), "", "")},
            {ItemType.VoiceMemo, new BnRItemType(ItemType.VoiceMemo, BnRCategory.Audios, BnRUIItemType.Apple, "VoiceMemo", "VoiceMemo", "MNU_VoiceMemo".GetLocalized(), "", "")},
            {ItemType.Playlist, new BnRItemType(ItemType.Playlist, BnRCategory.Audios, BnRUIItemType.Playlist, "Playlist", "Playlist", "MNU_Playlists".GetLocalized(), "", "")},
            {ItemType.Lyrics, new BnRItemType(ItemType.Lyrics, BnRCategory.Audios, BnRUIItemType.DefaultHidden, "Lyrics", "Lyrics", "", "", "")},
            {ItemType.EtcFile, new BnRItemType(ItemType.EtcFile, BnRCategory.Documents, BnRUIItemType.DefaultHidden, "EtcFile", "EtcFile", "MNU_File".GetLocalized(), "", "")},
            {ItemType.EtcFolder, new BnRItemType(ItemType.EtcFolder, BnRCategory.Documents, BnRUIItemType.FolderSets, "EtcFolder", "EtcFolder", "MU_DownloadFolder1".GetLocalized(), "", "")},
            {ItemType.EBook, new BnRItemType(ItemType.EBook, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "EBook", "EBook", "MNU_EBOOK".GetLocalized(), "", "")},
            {ItemType.Storyalbum, new BnRItemType(ItemType.Storyalbum, BnRCategory.Apps, BnRUIItemType.Storyalbum, "Storyalbum", "Storyalbum", "MNU_StoryAlbum".GetLocalized(), "Storyalbum\\", "")},
            {ItemType.Application, new BnRItemType(ItemType.Application, BnRCategory.Apps, BnRUIItemType.Application, "Application", "Application", "MNU_Application".GetLocalized(), "Application\\", "")},
            {ItemType.ApkBlackList, new BnRItemType(ItemType.ApkBlackList, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "ApkBlackList", "ApkBlackList", "ApkBlackList", "ApkBlackList.ebk", "")},
            {ItemType.ApkDenyList, new BnRItemType(ItemType.ApkDenyList, BnRCategory.Apps, BnRUIItemType.DefaultHidden, "ApkDenyList", "ApkDenyList", "ApkDenyList", "ApkDenyList.ebk", "")},
            {ItemType.AREmoji, new BnRItemType(ItemType.AREmoji, BnRCategory.Apps, BnRUIItemType.AREmoji, "AR Emoji", "AREmoji", "MNU_AREmoji".GetLocalized(), "", "")},
            {ItemType.PenUp , new BnRItemType(ItemType.PenUp , BnRCategory.Apps, BnRUIItemType.PenUp,"PenUp", "PenUp", "MNU_PenUp".GetLocalized(), "PenUp.ebk", "" )},
            {ItemType.Email, new BnRItemType(ItemType.Email, BnRCategory.Apps, BnRUIItemType.Email, "Email", "Email", "MNU_Email".GetLocalized(), "Email.ebk", "Email.bk")},
            {ItemType.Wallpaper, new BnRItemType(ItemType.Wallpaper, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "Wallpaper", "Wallpaper", "MNU_Wallpaper1".GetLocalized(), "Wallpaper.ebk", "Wallpaper.swp")},
            {ItemType.HomeScreen, new BnRItemType(ItemType.HomeScreen, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "HomeScreen", "HomeScreen", "MSG_HomeScreen".GetLocalized(), "HomeScreen.ebk", "HomeScreen.shc")},
            {ItemType.LockScreen, new BnRItemType(ItemType.LockScreen, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "LockScreen", "LockScreen", "MNU_LockScreen".GetLocalized(), "LockScreen.ebk", "LockScreen.sls")},
            {ItemType.GalleryWidget, new BnRItemType(ItemType.GalleryWidget, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "GalleryWidget", "GalleryWidget", "GalleryWidget", "GalleryWidget.ebk" , "")},
            {ItemType.ShortcutManager , new BnRItemType(ItemType.ShortcutManager, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "ShortcutManager", "ShortcutManager" , "ShortcutManager" , "ShortcutManager.ebk" , "" )},
            {ItemType.DesktopLauncher , new BnRItemType(ItemType.DesktopLauncher, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DesktopLauncher", "DesktopLauncher", "DesktopLauncher", "DesktopLauncher.ebk" , "")},
            {ItemType.SNoteWidget , new BnRItemType(ItemType.SNoteWidget , BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "SNoteWidget", "SNoteWidget", "SNoteWidget" , "SNoteWidget.ebk" , "")},
            {ItemType.DualClockWidget , new BnRItemType(ItemType.DualClockWidget , BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DualClockWidget", "DualClockWidget", "DualClockWidget", "DualClockWidget.ebk" , "" )},
            {ItemType.LocationService, new BnRItemType(ItemType.LocationService, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "LocationService", "LocationService", "Location", "LocationSetting.ebk", "")},
            {ItemType.WeatherService, new BnRItemType(ItemType.WeatherService, BnRCategory.HomeScreen, BnRUIItemType.Settings, "WeatherService", "WeatherService", "WeatherService", "WeatherService.ebk", "")},
            {ItemType.DisabledApps, new BnRItemType(ItemType.DisabledApps, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DisabledApps", "DisabledApps", "DisabledApps", "DisabledApps.ebk", "")},
            {ItemType.DailyBoard, new BnRItemType(ItemType.DailyBoard, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DailyBoard", "DailyBoard", "DailyBoard", "DailyBoard.ebk", "")},
            {ItemType.BixbyHome, new BnRItemType(ItemType.BixbyHome, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "BixbyHome", "BixbyHome", "BixbyHome", "BixbyHome.ebk", "")},
            {ItemType.ColorTheme, new BnRItemType(ItemType.ColorTheme, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "ColorTheme", "ColorTheme", "ColorTheme", "ColorTheme.ebk", "")},
            {ItemType.WallpaperSetting, new BnRItemType(ItemType.WallpaperSetting, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "WallpaperSetting", "WallpaperSetting", "WallpaperSetting", "WallpaperSetting.ebk", "")},
            {ItemType.DirectDialWidget, new BnRItemType(ItemType.DirectDialWidget, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DirectDialWidget", "DirectDialWidget", "DirectDialWidget", "DirectDialWidget.ebk", "")},
            {ItemType.SmartSuggestions, new BnRItemType(ItemType.SmartSuggestions, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "SmartSuggestions", "SmartSuggestions", "SmartSuggestions", "SmartSuggestions.ebk", "")},
            {ItemType.Theme, new BnRItemType(ItemType.Theme, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "Theme", "Theme", "Theme", "Theme.ebk", "")},
            {ItemType.DynamicLockScreen, new BnRItemType(ItemType.DynamicLockScreen, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "DynamicLockScreen", "DynamicLockScreen", "DynamicLockScreen", "DynamicLockScreen.ebk", "")},
            {ItemType.MyPlaceWidget, new BnRItemType(ItemType.MyPlaceWidget, BnRCategory.HomeScreen, BnRUIItemType.HomeScreen, "MyPlaceWidget", "MyPlaceWidget", "MyPlaceWidget", "MyPlaceWidget.ebk", "")},
            {ItemType.SamSungPass, new BnRItemType(ItemType.SamSungPass, BnRCategory.Apps, BnRUIItemType.SamsungPass, "SamSungPass", "SamSungPass", "MNU_SamSungPass".GetLocalized(), "", "")},
            {ItemType.Certificate, new BnRItemType(ItemType.Certificate, BnRCategory.Documents, BnRUIItemType.DefaultHidden, "Certificate", "Certificate", "MNU_Certificate".GetLocalized(), "", "")},
            {ItemType.Bookmark, new BnRItemType(ItemType.Bookmark, BnRCategory.Apps, BnRUIItemType.Bookmark, "Bookmark", "Bookmark", "MNU_ItemBookmark".GetLocalized(), "", "")},
            {ItemType.WIFI , new BnRItemType(ItemType.WIFI , BnRCategory.Settings, BnRUIItemType.WIFI,"WIFI", "WIFI", "MNU_WiFiSettings".GetLocalized(), "WIFI.ebk", "WIFI.swi"  )},
            {ItemType.HotSpotSetting, new BnRItemType(ItemType.HotSpotSetting, BnRCategory.Settings, BnRUIItemType.WIFI, "HotSpotSetting", "HotSpotSetting", "HotSpotSetting", "HotSpotSetting.ebk", "")},
            {ItemType.BlueTooth , new BnRItemType(ItemType.BlueTooth , BnRCategory.Settings, BnRUIItemType.Bluetooth,"BlueTooth", "BlueTooth", "MNU_Bluetooth".GetLocalized(), "BlueTooth.ebk", "" )},
            {ItemType.BTList, new BnRItemType(ItemType.BTList, BnRCategory.Settings, BnRUIItemType.Bluetooth, "BTList", "BTList", "BTList", "BTList.ebk", "")},
            {ItemType.Radio, new BnRItemType(ItemType.Radio, BnRCategory.Settings, BnRUIItemType.CommonSetting, "Radio", "Radio", "MNU_Radio".GetLocalized(), "Radio.ebk", "Radio.sra")},
            {ItemType.MyFiles, new BnRItemType(ItemType.MyFiles, BnRCategory.Settings, BnRUIItemType.CommonSetting, "MyFiles", "MyFiles", "MNU_MyFiles".GetLocalized(), "MyFiles.ebk", "")},
            {ItemType.NetworkStorage, new BnRItemType(ItemType.NetworkStorage, BnRCategory.Settings, BnRUIItemType.CommonSetting, "NetworkStorage", "NetworkStorage", "NetworkStorage", "NetworkStorage.ebk", "")},
            {ItemType.GameLauncher, new BnRItemType(ItemType.GameLauncher, BnRCategory.Settings, BnRUIItemType.CommonSetting, "GameLauncher", "GameLauncher", "MNU_GameLauncher".GetLocalized(), "GameLauncher.ebk", "")},
            {ItemType.Camera , new BnRItemType(ItemType.Camera , BnRCategory.Settings, BnRUIItemType.CommonSetting,"Camera", "Camera", "MNU_SSPC_Camera".GetLocalized(), "Camera.ebk", "" )},
            {ItemType.EditingAssets, new BnRItemType(ItemType.EditingAssets, BnRCategory.Settings, BnRUIItemType.CommonSetting, "EditingAssets", "EditingAssets", "MNU_EditingAssets".GetLocalized(), "EditingAssets.ebk", "")},
            {ItemType.CustomStickers, new BnRItemType(ItemType.CustomStickers, BnRCategory.Settings, BnRUIItemType.CommonSetting, "CustomStickers", "CustomStickers", "CustomStickers", "CustomStickers.ebk", "")},
            {ItemType.VideoPlayerSetting, new BnRItemType(ItemType.VideoPlayerSetting, BnRCategory.Settings, BnRUIItemType.CommonSetting, "VideoPlayerSetting", "VideoPlayerSetting", "VideoPlayerSetting", "VideoPlayerSetting.ebk", "")},
            {ItemType.BixbyVision, new BnRItemType(ItemType.BixbyVision, BnRCategory.Settings, BnRUIItemType.CommonSetting, "BixbyVision", "BixbyVision", "BixbyVision", "BixbyVision.ebk", "")},
            {ItemType.Studio, new BnRItemType(ItemType.Studio, BnRCategory.Settings, BnRUIItemType.CommonSetting, "Studio", "Studio", "Studio", "Studio.ebk", "")},
            {ItemType.GalaxyStore, new BnRItemType(ItemType.GalaxyStore, BnRCategory.Settings, BnRUIItemType.CommonSetting, "GalaxyStore", "GalaxyStore", "GalaxyStore", "GalaxyStore.ebk", "")},
            {ItemType.GalaxyThemes, new BnRItemType(ItemType.GalaxyThemes, BnRCategory.Settings, BnRUIItemType.CommonSetting, "GalaxyThemes", "GalaxyThemes", "GalaxyThemes", "GalaxyThemes.ebk", "")},
            {ItemType.AremojiSticker, new BnRItemType(ItemType.AremojiSticker, BnRCategory.Settings, BnRUIItemType.CommonSetting, "AremojiSticker", "AremojiSticker", "AremojiSticker", "AremojiSticker.ebk", "")},
            {ItemType.AremojiSettings, new BnRItemType(ItemType.AremojiSettings, BnRCategory.Settings, BnRUIItemType.CommonSetting, "AremojiSettings", "AremojiSettings", "AremojiSettings", "AremojiSettings.ebk", "")},
            {ItemType.PhotoEditorSetting, new BnRItemType(ItemType.PhotoEditorSetting, BnRCategory.Settings, BnRUIItemType.CommonSetting, "PhotoEditorSetting", "PhotoEditorSetting", "PhotoEditorSetting", "PhotoEditorSetting.ebk", "")},
            {ItemType.Adaptive_settings , new BnRItemType(ItemType.Adaptive_settings , BnRCategory.Settings, BnRUIItemType.CommonSetting,"Adaptive_settings", "Adaptive_settings", "Adaptive_settings" , "Adaptive_settings.ebk", "" )},
            {ItemType.InterpreterSetting, new BnRItemType(ItemType.InterpreterSetting, BnRCategory.Settings, BnRUIItemType.CommonSetting, "InterpreterSetting", "InterpreterSetting", "InterpreterSetting", "InterpreterSetting.ebk", "")},
            {ItemType.SVoiceSetting, new BnRItemType(ItemType.SVoiceSetting, BnRCategory.Settings, BnRUIItemType.CommonSetting, "SVoiceSetting", "SVoiceSetting", "SVoiceSetting", "SVoiceSetting.ebk", "")},
            {ItemType.RuneStone, new BnRItemType(ItemType.RuneStone, BnRCategory.Settings, BnRUIItemType.StockAppWithSettings, "RuneStone", "RuneStone", "MNU_RuneStone".GetLocalized(), "RuneStone.ebk", "")},
            {ItemType.PersonalDataCore, new BnRItemType(ItemType.PersonalDataCore, BnRCategory.Settings, BnRUIItemType.StockAppWithSettings, "PersonalDataCore", "PersonalDataCore", "PersonalDataCore".GetLocalized(), "PersonalDataCore.ebk", "")},
            {ItemType.CMC, new BnRItemType(ItemType.CMC, BnRCategory.Settings, BnRUIItemType.StockAppWithSettings, "CMC", "CMC", "CMC", "CMC.ebk", "")},
            {ItemType.Preferences , new BnRItemType(ItemType.Preferences , BnRCategory.Settings, BnRUIItemType.Settings,"Preferences", "Preferences", "MNU_Settings".GetLocalized(), "", "" )},
            {ItemType.Network, new BnRItemType(ItemType.Network, BnRCategory.Settings, BnRUIItemType.Network, "Network", "Network", "MSG_NetworkSettings".GetLocalized(), "Network.bk", "")},
            {ItemType.Configuration , new BnRItemType(ItemType.Configuration , BnRCategory.Settings, BnRUIItemType.Configuration,"Configuration", "Configuration" , "MNU_PhoneSettingsAndPermissions".GetLocalized(), "Configuration.bk", "" )},
            {ItemType.Accessibility, new BnRItemType(ItemType.Accessibility, BnRCategory.Settings, BnRUIItemType.Settings, "Accessibility", "Accessibility", "Accessibility", "Accessibility.ebk", "")},
            {ItemType.Languages, new BnRItemType(ItemType.Languages, BnRCategory.Settings, BnRUIItemType.Settings, "Languages", "Languages", "Languages", "Language.ebk", "")},
            {ItemType.SafetySetting, new BnRItemType(ItemType.SafetySetting, BnRCategory.Settings, BnRUIItemType.Settings, "SafetySetting", "SafetySetting", "SafetySetting", "SafetySetting.ebk", "")},
            {ItemType.PeopleStripe, new BnRItemType(ItemType.PeopleStripe, BnRCategory.Settings, BnRUIItemType.Settings, "PeopleStripe", "PeopleStripe", "PeopleStripe", "PeopleStripe.ebk", "")},
            {ItemType.CocktailBarService, new BnRItemType(ItemType.CocktailBarService, BnRCategory.Settings, BnRUIItemType.Settings, "CocktailBarService", "CocktailBarService", "CocktailBarService", "CocktailBarService.ebk","")},
            {ItemType.AODService, new BnRItemType(ItemType.AODService, BnRCategory.Settings, BnRUIItemType.Settings, "AODService", "AODService", "AODService", "AODService.ebk", "")},
            {ItemType.TaskEdgePanel, new BnRItemType(ItemType.TaskEdgePanel, BnRCategory.Settings, BnRUIItemType.Settings, "TaskEdgePanel", "TaskEdgePanel", "TaskEdgePanel", "TaskEdgePanel.ebk", "")},
            {ItemType.AppsEdgePanel, new BnRItemType(ItemType.AppsEdgePanel, BnRCategory.Settings, BnRUIItemType.Settings, "AppsEdgePanel", "AppsEdgePanel", "AppsEdgePanel", "AppsEdgePanel.ebk", "")},
            {ItemType.Firewall, new BnRItemType(ItemType.Firewall, BnRCategory.Settings, BnRUIItemType.Settings, "Firewall", "Firewall", "Firewall", "Firewall.ebk", "")},
            {ItemType.SocialAppKey, new BnRItemType(ItemType.SocialAppKey, BnRCategory.Settings, BnRUIItemType.Settings, "SocialAppKey", "SocialAppKey", "SocialAppKey", "SocialAppKey.ebk", "")},
            {ItemType.Shortcut3x3, new BnRItemType(ItemType.Shortcut3x3, BnRCategory.Settings, BnRUIItemType.Settings, "Shortcut3x3", "Shortcut3x3", "Shortcut3x3", "Shortcut3x3.ebk", "")},
            {ItemType.QuickPanel, new BnRItemType(ItemType.QuickPanel, BnRCategory.Settings, BnRUIItemType.Settings, "QuickPanel", "QuickPanel", "QuickPanel", "QuickPanel.ebk", "")},
            {ItemType.GlobalSettings, new BnRItemType(ItemType.GlobalSettings, BnRCategory.Settings, BnRUIItemType.Settings, "GlobalSettings", "GlobalSettings", "GlobalSettings", "GlobalSettings.ebk", "")},
            {ItemType.Notification, new BnRItemType(ItemType.Notification, BnRCategory.Settings, BnRUIItemType.Settings, "Notification", "Notification", "Notification", "Notification.ebk", "")},
            {ItemType.Font, new BnRItemType(ItemType.Font, BnRCategory.Settings, BnRUIItemType.Settings, "Font", "Font", "Font", "Font.ebk", "")},
            {ItemType.DisplayManager, new BnRItemType(ItemType.DisplayManager, BnRCategory.Settings, BnRUIItemType.Settings, "DisplayManager", "DisplayManager", "DisplayManager", "DisplayManager.ebk", "")},
            {ItemType.ClipBoard, new BnRItemType(ItemType.ClipBoard, BnRCategory.Settings, BnRUIItemType.Settings, "ClipBoard", "ClipBoard", "ClipBoard", "ClipBoard.ebk", "")},
            {ItemType.EdgeLighting, new BnRItemType(ItemType.EdgeLighting, BnRCategory.Settings, BnRUIItemType.Settings, "EdgeLighting", "EdgeLighting", "EdgeLighting", "EdgeLighting.ebk", "")},
            {ItemType.Ringtone, new BnRItemType(ItemType.Ringtone, BnRCategory.Settings, BnRUIItemType.Settings, "Ringtone", "Ringtone", "MNU_Ringtones".GetLocalized(), "AsyncRingtone\\", "")},
            {ItemType.LocationServiceVzw , new BnRItemType(ItemType.LocationServiceVzw , BnRCategory.Settings, BnRUIItemType.LocationService,"LocationServiceVzw", "LocationServiceVzw", "MNU_LocationService".GetLocalized(), "LocationServiceVzw.ebk", "LocationServiceVzw.slv" )},
            {ItemType.DefaultApps, new BnRItemType(ItemType.DefaultApps, BnRCategory.Settings, BnRUIItemType.Settings, "DefaultApps", "DefaultApps", "DefaultApps", "DefaultApps.ebk", "")},
            {ItemType.Hotkey, new BnRItemType(ItemType.Hotkey, BnRCategory.Settings, BnRUIItemType.Settings, "Hotkey", "Hotkey", "Hotkey", "Hotkey.ebk", "")},
            {ItemType.ToolsEdgePanel, new BnRItemType(ItemType.ToolsEdgePanel, BnRCategory.Settings, BnRUIItemType.Settings, "ToolsEdgePanel", "ToolsEdgePanel", "ToolsEdgePanel", "ToolsEdgePanel.ebk", "")},
            {ItemType.DeviceControls, new BnRItemType(ItemType.DeviceControls, BnRCategory.Settings, BnRUIItemType.Settings, "DeviceControls", "DeviceControls", "DeviceControls", "DeviceControls.ebk", "")},
            {ItemType.EmergencySos, new BnRItemType(ItemType.EmergencySos, BnRCategory.Settings, BnRUIItemType.Settings, "EmergencySos", "EmergencySos", "EmergencySos", "EmergencySos.ebk", "")},
            {ItemType.RuntimePermision, new BnRItemType(ItemType.RuntimePermision, BnRCategory.Settings, BnRUIItemType.Settings, "RuntimePermision", "RuntimePermision", "RuntimePermision", "RuntimePermision.ebk", "")},
            {ItemType.VideoCallEffects, new BnRItemType(ItemType.VideoCallEffects, BnRCategory.Settings, BnRUIItemType.Settings, "VideoCallEffects", "VideoCallEffects", "VideoCallEffects", "VideoCallEffects.ebk", "")},
            {ItemType.VolumeMonitor, new BnRItemType(ItemType.VolumeMonitor, BnRCategory.Settings, BnRUIItemType.Settings, "VolumeMonitor", "VolumeMonitor", "VolumeMonitor", "VolumeMonitor.ebk", "")},
            {ItemType.PhotoScreenSaver, new BnRItemType(ItemType.PhotoScreenSaver, BnRCategory.Settings, BnRUIItemType.Settings, "PhotoScreenSaver", "PhotoScreenSaver", "PhotoScreenSaver", "PhotoScreenSaver.ebk", "")},
            {ItemType.ContextEngine, new BnRItemType(ItemType.ContextEngine, BnRCategory.Settings, BnRUIItemType.Settings, "ContextEngine", "ContextEngine", "ContextEngine", "ContextEngine.ebk", "")},
            {ItemType.StoreSticker, new BnRItemType(ItemType.StoreSticker, BnRCategory.Settings, BnRUIItemType.Settings, "StoreSticker", "StoreSticker", "StoreSticker", "StoreSticker.ebk", "")},
            {ItemType.ManageStorage, new BnRItemType(ItemType.ManageStorage, BnRCategory.Settings, BnRUIItemType.Settings, "ManageStorage", "ManageStorage", "ManageStorage", "ManageStorage.ebk", "")},
            {ItemType.ModesAndRoutines, new BnRItemType(ItemType.ModesAndRoutines, BnRCategory.Settings, BnRUIItemType.Settings, "ModesAndRoutines", "ModesAndRoutines", "ModesAndRoutines", "ModesAndRoutines.ebk", "")},
            {ItemType.SmartManager, new BnRItemType(ItemType.SmartManager, BnRCategory.Settings, BnRUIItemType.Settings, "SmartManager", "SmartManager", "SmartManager", "SmartManager.ebk", "")},
            {ItemType.END_ITEM, new BnRItemType(ItemType.END_ITEM, BnRCategory.Unknown, BnRUIItemType.DefaultHidden, "END_ITEM", "END_ITEM", "END_ITEM", "", "")},
            {ItemType.fake_ITEM, new BnRItemType(ItemType.fake_ITEM, BnRCategory.Unknown, BnRUIItemType.DefaultHidden, "fake_ITEM", "fake_ITEM", "fake_ITEM", "", "")}
        };
        
        public static readonly Dictionary<SyncItemType, Type> SyncItemTypesToViewModelDictionary = new()
        {
            { SyncItemType.Contacts, typeof(SyncPreferencesContactsViewModel) },
            { SyncItemType.Calendar, typeof(SyncPreferencesCalendarViewModel) },
            { SyncItemType.Todo, typeof(SyncPreferencesTodoViewModel) }
        };
        
        /// <summary>
        /// Maps each data category to the array of item kinds listed under it. The arrays come from
        /// the statically imported BnRTypes members, so their contents are defined there and not in
        /// this file.
        /// </summary>
        public static Dictionary<BnRCategory, ItemType[]> CategoryListItemDictionary = new()
        {
            { BnRCategory.Contacts, ItemCategoryCallContacts },
            { BnRCategory.Messages, ItemCategoryMessages },
            { BnRCategory.HomeScreen, ItemCategoryHomeScreen },
            { BnRCategory.Settings, ItemCategorySettings },
            { BnRCategory.Apps, ItemCategoryApps },
            { BnRCategory.Wearable, ItemCategoryGalaxyWearable },
            { BnRCategory.Images, ItemCategoryImages },
            { BnRCategory.Videos, ItemCategoryVideos },
            { BnRCategory.Audios, ItemCategoryAudio },
            { BnRCategory.Documents, ItemCategoryDocFiles },
        };

        /// <summary>
        /// Looks up the text stored for a key in any dictionary whose values are strings. It never
        /// reports whether the key was found; the result comes back only through the out parameter.
        /// </summary>
        public static void GetTextFromDictionary<T>(IDictionary<T, string> dictionary, T key, out string text)
        {
            // The bool returned by TryGetValue is dropped on purpose. The out argument is always
            // assigned, so the method can pass it through without initializing text first.
            dictionary.TryGetValue(key, out text);
        }
    }
}
