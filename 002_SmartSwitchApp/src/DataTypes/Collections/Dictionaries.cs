/*
 * Holds static lookup tables that turn enum values into page types, view-model types and item
 * descriptions, plus one helper for reading string values out of any dictionary. Backup categories
 * map to a detail page type and a failed-detail page type for the same five categories. Restore
 * categories map to ten page types. Backup status maps to a result page: only AllGood leads to
 * SuccessBackupPage, while AllBad, NotAllGood and None all lead to FailedBackupPage. Every table
 * is built once, in field order, before the class is first used. A key missing from a table throws
 * KeyNotFoundException through the indexer, and TryGetValue returns false for it.
 */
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
            { BnRCategory.Apps_Category, typeof(AppsDetailPage) },
            { BnRCategory.Audio_Category, typeof(AudioDetailPage) },
            { BnRCategory.CallContacts_Category, typeof(CallAndContactsDetailPage) },
            { BnRCategory.DocFiles_Category, typeof(DocumentsAndFilesDetailPage) },
            { BnRCategory.Settings_Category, typeof(SettingsDetailPage) },
        };

        /// <summary>
        /// Category enum to failed page type dictionary.
        /// </summary>
        public static readonly Dictionary<BnRCategory, Type> BackupCategoriesTypesToFailedPageTypeDictionary = new()
        {
            { BnRCategory.Apps_Category, typeof(AppsFailedDetailPage) },
            { BnRCategory.Audio_Category, typeof(AudioFailedDetailPage) },
            { BnRCategory.CallContacts_Category, typeof(CallAndContactsFailedDetailPage) },
            { BnRCategory.DocFiles_Category, typeof(DocumentsAndFilesFailedDetailPage) },
            { BnRCategory.Settings_Category, typeof(SettingsFailedDetailPage) },
        };
        /// <summary>
        /// Status enum to page type dictionary.
        /// </summary>
        public static readonly Dictionary<BackupStatusType, Type> BackupStatusTypeToPageTypeDictionary = new()
        {
            { BackupStatusType.AllGood, typeof(SuccessBackupPage) },
            { BackupStatusType.AllBad, typeof(FailedBackupPage) },
            { BackupStatusType.NotAllGood, typeof(FailedBackupPage) },
            { BackupStatusType.None, typeof(FailedBackupPage) },
        };
        /// <summary>
        /// Category enum to page type dictionary.
        /// </summary>
        public static readonly Dictionary<BnRCategory, Type> RestoreCategoriesTypesToPageTypeDictionary = new()
        {
            { BnRCategory.CallContacts_Category, typeof(RestoreCallAndContactPage) },
            { BnRCategory.Messages_Category, typeof(RestoreMessagePage) },
            { BnRCategory.Apps_Category, typeof(RestoreAppsPage) },
            { BnRCategory.HomeScreen_Category, typeof(RestoreHomescreenPage) },
            { BnRCategory.Settings_Category, typeof(RestoreSettingPage) },
            { BnRCategory.Images_Category, typeof(RestoreImagesPage) },
            { BnRCategory.Videos_Category, typeof(RestoreVideosPage) },
            { BnRCategory.Audio_Category, typeof(RestoreAudiosPage) },
            { BnRCategory.DocFiles_Category, typeof(RestoreDocumentsAndFilesPage) },
            { BnRCategory.GalaxyWearable_Category, typeof(RestoreWearablePage) }
        };
        /// <summary>
        /// Describes each ItemType with a BnRItemType. Every entry repeats its own key as the first
        /// constructor argument. It then passes a category, a UI item type, two name strings, a
        /// display text, and two more strings that are empty, end in a backslash, or carry an
        /// extension such as .ebk or .bk. Keys must be unique, because a repeated key makes the
        /// initializer throw ArgumentException and the class then fails to initialize. Values may
        /// repeat: Logs and BnRCallLog both pass Calllog.bk, and Memo, TMemo, TMemo2 and NMemo all
        /// localize MNU_Memo. Each GetLocalized call runs once, during initialization, and several
        /// entries pass a plain string instead. END_ITEM and fakeITEM use END_CATEGORY.
        /// </summary>
        public static readonly Dictionary<ItemType, BnRItemType> ItemTypesToBnRItemTypesDictionary = new()
        {
            {ItemType.Contact, new BnRItemType(ItemType.Contact, BnRCategory.CallContacts_Category, BnRUIItemType.UI_Contacts, "Contacts", "Contacts", "MNU_Contact".GetLocalized(), "Contact\\", "Contacts\\")},
            {ItemType.ContactSetting, new BnRItemType(ItemType.ContactSetting, BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "ContactSetting", "ContactSetting", "ContactSetting", "ContactSetting.ebk", "")},
            {ItemType.BixbyCustomVoiceCreator , new BnRItemType(ItemType.BixbyCustomVoiceCreator , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator" , "BixbyCustomVoiceCreator.ebk" , "")},
            {ItemType.BixbyCustomVoiceCreatorENUS , new BnRItemType(ItemType.BixbyCustomVoiceCreatorENUS , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS" , "BixbyCustomVoiceCreatorENUS.ebk" , "")},
            {ItemType.FrequentlySearchedContacts, new BnRItemType(ItemType.FrequentlySearchedContacts, BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "FrequentlySearchedContacts", "FrequentlySearchedContacts", "FrequentlySearchedContacts" , "FrequentlySearchedContacts.ebk", "" )},
            {ItemType.ContactProfile , new BnRItemType(ItemType.ContactProfile , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None,"ContactProfile", "ContactProfile", "ContactProfile" , "ContactProfile.ebk", "" )},
            {ItemType.Calendar, new BnRItemType(ItemType.Calendar, BnRCategory.Apps_Category, BnRUIItemType.UI_Splanner, "Calendar", "Calendar", "MNU_Calendar1".GetLocalized(), "", "")},
            {ItemType.Task, new BnRItemType(ItemType.Task, BnRCategory.Apps_Category, BnRUIItemType.UI_Splanner, "Task", "Task", "MNUask", "MSGoDoNotice", "")},
            {ItemType.SPlanner, new BnRItemType(ItemType.SPlanner, BnRCategory.Apps_Category, BnRUIItemType.UI_Splanner, "SPlanner", "SPlanner", "MNU_Calendar1".GetLocalized(), "SPlanner\\", "SPlanner\\")},
            {ItemType.ScheduleSetting , new BnRItemType(ItemType.ScheduleSetting , BnRCategory.Apps_Category, BnRUIItemType.UI_None,"ScheduleSetting", "ScheduleSetting", "ScheduleSetting" , "ScheduleSetting.ebk", "" )},
            {ItemType.GmMessage, new BnRItemType(ItemType.GmMessage, BnRCategory.Messages_Category, BnRUIItemType.UI_Messages, "GmMessage", "GmMessage", "MNU_Message".GetLocalized(), "GmMessage\\", "GmMessage\\")},
            {ItemType.Message, new BnRItemType(ItemType.Message, BnRCategory.Messages_Category, BnRUIItemType.UI_Messages, "Message", "Message", "MNU_Message".GetLocalized(), "Message\\", "Message\\")},
            {ItemType.Message_Restore, new BnRItemType(ItemType.Message_Restore , BnRCategory.Messages_Category, BnRUIItemType.UI_None,"Message_Restore", "Message_Restore", "MNU_Message".GetLocalized(), "Message\\", "Message\\")},
            {ItemType.MessageSetting, new BnRItemType(ItemType.MessageSetting, BnRCategory.Messages_Category, BnRUIItemType.UI_None, "MessageSetting", "MessageSetting", "MessageSetting", "MessageSetting.ebk", "")},
            {ItemType.MessageAppData , new BnRItemType(ItemType.MessageAppData , BnRCategory.Messages_Category, BnRUIItemType.UI_None,"MessageAppData" , "MessageAppData" , "MessageAppData" , "MessageAppData.ebk" , "" )},
            {ItemType.Memo, new BnRItemType(ItemType.Memo, BnRCategory.Apps_Category, BnRUIItemType.UI_Memo, "Memo", "Memo", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SMemo, new BnRItemType(ItemType.SMemo, BnRCategory.Apps_Category, BnRUIItemType.UI_SMemo, "SMemo", "SMemo", "MNU_SMemo".GetLocalized(), "", "")},
            {ItemType.TMemo, new BnRItemType(ItemType.TMemo, BnRCategory.Apps_Category, BnRUIItemType.UI_Memo, "TMemo", "TMemo", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SMemo2, new BnRItemType(ItemType.SMemo2, BnRCategory.Apps_Category, BnRUIItemType.UI_SMemo, "SMemo2", "SMemo2", "MNU_SMemo".GetLocalized(), "", "")},
            {ItemType.TMemo2, new BnRItemType(ItemType.TMemo2, BnRCategory.Apps_Category, BnRUIItemType.UI_Memo, "TMemo2", "TMemo2", "MNU_Memo".GetLocalized(), "", "")},
            {ItemType.SNote, new BnRItemType(ItemType.SNote, BnRCategory.Apps_Category, BnRUIItemType.UI_SNote, "SNote", "SNote", "MNU_SNote".GetLocalized(), "", "")},
            {ItemType.SNote3, new BnRItemType(ItemType.SNote3, BnRCategory.Apps_Category, BnRUIItemType.UI_SNote, "SNote3", "SNote3", "MNU_SNote".GetLocalized(), "", "")},
            {ItemType.NMemo, new BnRItemType(ItemType.NMemo, BnRCategory.Apps_Category, BnRUIItemType.UI_Memo, "NMemo", "NMemo", "MNU_Memo".GetLocalized(), "NMemo\\", "")},
            {ItemType.QuavilorNotes, new BnRItemType(ItemType.QuavilorNotes, BnRCategory.Apps_Category, BnRUIItemType.UI_Memo, "SamsungNotes", "SamsungNotes", "MNU_NewSamsungNotes".GetLocalized(), "", "")},
            {ItemType.KidsMode, new BnRItemType(ItemType.KidsMode, BnRCategory.Apps_Category, BnRUIItemType.UI_App_Setting, "KidsMode", "KidsMode", "MNU_Kidsmode".GetLocalized(), "KidsMode.ebk", "")},
            {ItemType.SmartReminder, new BnRItemType(ItemType.SmartReminder, BnRCategory.Apps_Category, BnRUIItemType.UI_App_Setting, "SmartReminder", "SmartReminder", "MNU_Reminder".GetLocalized(), "SmartReminder.ebk", "")},
            {ItemType.KakaoTalk, new BnRItemType(ItemType.KakaoTalk, BnRCategory.Apps_Category, BnRUIItemType.UI_KakaoTalk, "KakaoTalk", "KakaoTalk", "MNU_KakaoTalk".GetLocalized(), "", "")},
            {ItemType.Calllog, new BnRItemType(ItemType.Calllog, BnRCategory.CallContacts_Category, BnRUIItemType.UI_CallLogs, "Calllog", "Calllog", "MNU_CallLog1".GetLocalized(), "Calllog.ebk", "Calllog.scl")},
            {ItemType.Logs, new BnRItemType(ItemType.Logs, BnRCategory.CallContacts_Category, BnRUIItemType.UI_CallLogs, "Logs", "Logs", "MNU_CallLog1".GetLocalized(), "Calllog.bk", "")},
            {ItemType.BnRCallLog , new BnRItemType(ItemType.BnRCallLog , BnRCategory.CallContacts_Category, BnRUIItemType.UI_CallLogs,"BnRCallLog", "BnRCallLog" , "MNU_CallLog1".GetLocalized(), "Calllog.bk", "" )},
            {ItemType.Apple_Blockedlist , new BnRItemType(ItemType.Apple_Blockedlist , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None,"Blockedlist", "Blockedlist" , "MNU_Blockedlist".GetLocalized(), "", "" )},
            {ItemType.CallogSetting, new BnRItemType(ItemType.CallogSetting, BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "CallogSetting", "CallogSetting", "CallogSetting", "CallogSetting.ebk", "")},
            {ItemType.CallUISetting , new BnRItemType(ItemType.CallUISetting , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None,"CallUI_Setting" , "CallUI_Setting" , "CallUI_Setting" , "CallUI_Setting.bk" , "" )},
            {ItemType.CallUISetting2 , new BnRItemType(ItemType.CallUISetting2 , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None,"CallUI_Setting2", "CallUI_Setting2", "CallUI_Setting2", "CallUI_Setting2.bk" , "" )},
            {ItemType.CallAssistant , new BnRItemType(ItemType.CallAssistant , BnRCategory.CallContacts_Category, BnRUIItemType.UI_None,"CallAssistant", "CallAssistant", "CallAssistant", "CallAssistant.bk" , "" )},
            {ItemType.DialerSetting, new BnRItemType(ItemType.DialerSetting, BnRCategory.CallContacts_Category, BnRUIItemType.UI_None, "DialerSetting", "DialerSetting", "DialerSetting", "DialerSetting.ebk", "")},
            {ItemType.Alarm, new BnRItemType(ItemType.Alarm, BnRCategory.Apps_Category, BnRUIItemType.UI_Alarm, "Alarm", "Alarm", "MNU_Alarm".GetLocalized(), "Alarm.ebk", "Alarm.sal")},
            {ItemType.Worldclock, new BnRItemType(ItemType.Worldclock, BnRCategory.Apps_Category, BnRUIItemType.UI_Clock, "Worldclock", "Worldclock", "Worldclock", "Worldclock.ebk", "")},
            {ItemType.SBrowser, new BnRItemType(ItemType.SBrowser, BnRCategory.Apps_Category, BnRUIItemType.UI_Internet, "SBrowser", "SBrowser", "MNU_Internet".GetLocalized(), "SBrowser.ebk", "")},
            {ItemType.SHealth, new BnRItemType(ItemType.SHealth, BnRCategory.Apps_Category, BnRUIItemType.UI_SHealth, "SHealth", "SHealth", "MNU_SamsungHealth".GetLocalized(), "SHealth.ebk", "SHealth.ssh")},
            {ItemType.SHealth2, new BnRItemType(ItemType.SHealth2, BnRCategory.Apps_Category, BnRUIItemType.UI_SHealth, "SHealth2", "SHealth2", "MNU_SamsungHealth".GetLocalized(), "SHealth2.ebk", "")},
            {ItemType.TVPlus, new BnRItemType(ItemType.TVPlus, BnRCategory.Apps_Category, BnRUIItemType.UI_TVPlus, "TVPlus", "TVPlus", "MNUVPlus", "TVPlus.ebk", "" )},
            {ItemType.BlockChain_KeyStore, new BnRItemType(ItemType.BlockChain_KeyStore, BnRCategory.Apps_Category, BnRUIItemType.UI_Blockchain_KeyStore, "BlockChain_KeyStore", "BlockChain_KeyStore", "MNU_BlockChain_KeyStore".GetLocalized(), "BlockChain_KeyStore.ebk", "")},
            {ItemType.BlockChain_Wallet, new BnRItemType(ItemType.BlockChain_Wallet, BnRCategory.Apps_Category,BnRUIItemType.UI_BlockChain_Wallet, "BlockChain_Wallet", "BlockChain_Wallet", "MNU_BlockChain_Wallet".GetLocalized(), "BlockChain_Wallet.ebk", "")},
            {ItemType.KNoxPortal, new BnRItemType(ItemType.KNoxPortal, BnRCategory.Apps_Category, BnRUIItemType.UI_KNoxPortal, "KNoxPortal", "KNoxPortal", "MNU_KNoxPortal".GetLocalized(), "KNoxPortal.ebk", "")},
            {ItemType.KNoxMessenger, new BnRItemType(ItemType.KNoxMessenger, BnRCategory.Apps_Category, BnRUIItemType.UI_KNoxMessenger, "KNoxMessenger", "KNoxMessenger", "MNU_KNoxMessenger".GetLocalized(), "KNoxMessenger", "")},
            {ItemType.Onehand_Operation, new BnRItemType(ItemType.Onehand_Operation, BnRCategory.Apps_Category, BnRUIItemType.UI_Onehand_Operation, "Onehand_Operation", "Onehand_Operation", "MNU_Onehand_Operation".GetLocalized(), "Onehand_Operation.ebk", "")},
            {ItemType.KeysCafe, new BnRItemType(ItemType.KeysCafe, BnRCategory.Apps_Category, BnRUIItemType.UI_KeysCafe, "KeysCafe", "KeysCafe", "MNU_KeysCafe".GetLocalized(), "KeysCafe.ebk", "")},
            {ItemType.WonderLand, new BnRItemType(ItemType.WonderLand, BnRCategory.Apps_Category, BnRUIItemType.UI_WonderLand, "WonderLand", "WonderLand", "MNU_WonderLand".GetLocalized(), "WonderLand.ebk", "")},
            {ItemType.SoundAssistant, new BnRItemType(ItemType.SoundAssistant, BnRCategory.Apps_Category, BnRUIItemType.UI_SoundAssistant, "SoundAssistant", "SoundAssistant", "MNU_SoundAssistant".GetLocalized(), "SoundAssistant.ebk", "")},
            {ItemType.Pentastic, new BnRItemType(ItemType.Pentastic, BnRCategory.Apps_Category, BnRUIItemType.UI_Pentastic, "Pentastic", "Pentastic", "MNU_Pentastic".GetLocalized(), "Pentastic.ebk", "")},
            {ItemType.EdgeTouch, new BnRItemType(ItemType.EdgeTouch, BnRCategory.Apps_Category, BnRUIItemType.UI_EdgeTouch, "EdgeTouch", "EdgeTouch", "MNU_EdgeTouch".GetLocalized(), "EdgeTouch.ebk", "")},
            {ItemType.SAssistant_CHN, new BnRItemType(ItemType.SAssistant_CHN, BnRCategory.Apps_Category, BnRUIItemType.UI_SAssistant_CHN, "SAssistant", "SAssistant", "MNU_SAssistant_CHN".GetLocalized(), "SAssistant.ebk", "")},
            {ItemType.SecureWifi, new BnRItemType(ItemType.SecureWifi, BnRCategory.Apps_Category, BnRUIItemType.UI_SecureWifi, "SecureWifi", "SecureWifi", "MNU_SecureWifi".GetLocalized(), "SecureWifi.ebk", "")},
            {ItemType.SecureFolder_Self, new BnRItemType(ItemType.SecureFolder_Self, BnRCategory.Apps_Category, BnRUIItemType.UI_SecureFolder_Self, "SecureFolder_Self", "SecureFolder_Self", "MNU_SecureFolder_Self".GetLocalized(), "SecureFolder_Self.ebk", "")},
            {ItemType.SecureFolder_Restore, new BnRItemType(ItemType.SecureFolder_Restore, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "SecureFolder_Restore", "SecureFolder_Self", "MNU_SecureFolder_Self".GetLocalized(), "SecureFolder_Self.ebk", "")},
            {ItemType.Adaptive_apps , new BnRItemType(ItemType.Adaptive_apps , BnRCategory.Apps_Category, BnRUIItemType.UI_Adaptive_apps,"Adaptive_apps", "Adaptive_apps", "MNU_Adaptive_apps".GetLocalized(), "Adaptive_apps.ebk", "")},
            {ItemType.WhatsApp, new BnRItemType(ItemType.WhatsApp, BnRCategory.Apps_Category, BnRUIItemType.UI_WhatsApp, "WhatsApp", "WhatsApp", "MNU_WhatsApp".GetLocalized(), "WhatsApp.ebk", "")},
            {ItemType.Line, new BnRItemType(ItemType.Line, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "Line", "Line", "Line", "Line.ebk", "")},
            {ItemType.Toss, new BnRItemType(ItemType.Toss, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "Toss", "Toss", "Toss" , "Toss.ebk", "")},
            {ItemType.SmartThings, new BnRItemType(ItemType.SmartThings, BnRCategory.Apps_Category, BnRUIItemType.UI_SmartThings, "SmartThings", "SmartThings", "MNU_SmartThings".GetLocalized(), "SmartThings.ebk", "")},
            {ItemType.FindMyMobile, new BnRItemType(ItemType.FindMyMobile, BnRCategory.Apps_Category, BnRUIItemType.UI_FindMyMobile, "FindMyMobile", "FindMyMobile", "MNU_FindMyMobile".GetLocalized(), "FindMyMobile.ebk", "")},
            {ItemType.LockStar, new BnRItemType(ItemType.LockStar, BnRCategory.Apps_Category, BnRUIItemType.UI_LockStar, "LockStar", "LockStar", "MNU_LockStar".GetLocalized(), "LockStar.ebk", "")},
            {ItemType.MultiStar, new BnRItemType(ItemType.MultiStar, BnRCategory.Apps_Category, BnRUIItemType.UI_MultiStar, "MultiStar", "MultiStar", "MNU_MultiStar".GetLocalized(), "MultiStar.ebk", "")},
            {ItemType.NotiStar, new BnRItemType(ItemType.NotiStar, BnRCategory.Apps_Category, BnRUIItemType.UI_NotiStar, "NotiStar", "NotiStar", "MNU_NotiStar".GetLocalized(), "NotiStar.ebk", "")},
            {ItemType.QuickStar, new BnRItemType(ItemType.QuickStar, BnRCategory.Apps_Category, BnRUIItemType.UI_QuickStar, "QuickStar", "QuickStar", "MNU_QuickStar".GetLocalized(), "QuickStar.ebk", "")},
            {ItemType.RegiStar, new BnRItemType(ItemType.RegiStar, BnRCategory.Apps_Category, BnRUIItemType.UI_RegiStar, "RegiStar", "RegiStar", "MNU_RegiStar".GetLocalized(), "RegiStar.ebk", "")},
            {ItemType.HomeUp, new BnRItemType(ItemType.HomeUp, BnRCategory.Apps_Category, BnRUIItemType.UI_HomeUp, "HomeUp", "HomeUp", "MNU_HomeUp".GetLocalized(), "HomeUp.ebk", "")},
            {ItemType.NavStar, new BnRItemType(ItemType.NavStar, BnRCategory.Apps_Category, BnRUIItemType.UI_NavStar, "NavStar", "NavStar", "MNU_NavStar".GetLocalized(), "NavStar.ebk", "")},
            {ItemType.ClockFace, new BnRItemType(ItemType.ClockFace, BnRCategory.Apps_Category, BnRUIItemType.UI_ClockFace, "ClockFace", "ClockFace", "MNU_ClockFace".GetLocalized(), "ClockFace.ebk", "")},
            {ItemType.ExpertRaw, new BnRItemType(ItemType.ExpertRaw, BnRCategory.Apps_Category, BnRUIItemType.UI_ExpertRaw, "ExpertRaw", "ExpertRaw", "MNU_ExpertRaw".GetLocalized(), "ExpertRaw.ebk", "")},
            {ItemType.Tips, new BnRItemType(ItemType.Tips, BnRCategory.Apps_Category, BnRUIItemType.UI_Tips, "Tips", "Tips", "MNU_Tips".GetLocalized(), "Tips.ebk", "")},
            {ItemType.RoutinePlus, new BnRItemType(ItemType.RoutinePlus, BnRCategory.Apps_Category, BnRUIItemType.UI_RoutinePlus, "RoutinePlus", "RoutinePlus", "MNU_RoutinePlus".GetLocalized(), "RoutinePlus.ebk", "")},
            {ItemType.NiceShot, new BnRItemType(ItemType.NiceShot, BnRCategory.Apps_Category, BnRUIItemType.UI_NiceShot, "NiceShot", "NiceShot", "MNU_NiceShot".GetLocalized(), "NiceShot.ebk", "")},
            {ItemType.EdgeLightingPlus, new BnRItemType(ItemType.EdgeLightingPlus, BnRCategory.Apps_Category, BnRUIItemType.UI_EdgeLightingPlus, "EdgeLightingPlus", "EdgeLightingPlus", "MNU_EdgeLightingPlus".GetLocalized(), "EdgeLightingPlus.ebk", "")},
            {ItemType.Calculator, new BnRItemType(ItemType.Calculator, BnRCategory.Apps_Category, BnRUIItemType.UI_Calculator, "Calculator", "Calculator", "MNU_Calculator".GetLocalized(), "Calculator.ebk", "")},
            {ItemType.QuavilorWallet, new BnRItemType(ItemType.QuavilorWallet, BnRCategory.Apps_Category, BnRUIItemType.UI_QuavilorWallet, "SamsungWallet", "SamsungWallet", "MNU_SamsungWallet".GetLocalized(), "SamsungWallet.ebk", "")},
            {ItemType.QuavilorMember, new BnRItemType(ItemType.QuavilorMember, BnRCategory.Apps_Category, BnRUIItemType.UI_QuavilorMember, "SamsungMember", "SamsungMember", "MNU_SamsungMember".GetLocalized(), "SamsungMember.ebk", "")},
            {ItemType.ThemePark, new BnRItemType(ItemType.ThemePark, BnRCategory.Apps_Category, BnRUIItemType.UI_ThemePark, "ThemePark", "ThemePark", "MNU_ThemePark".GetLocalized(), "ThemePark.ebk", "")},
            {ItemType.QuavilorFind, new BnRItemType(ItemType.QuavilorFind, BnRCategory.Apps_Category, BnRUIItemType.UI_QuavilorFind, "SamsungFind", "SamsungFind", "MNU_SamsungFind".GetLocalized(), "SamsungFind.ebk", "")},
            {ItemType.GlobalGoals, new BnRItemType(ItemType.GlobalGoals, BnRCategory.Apps_Category, BnRUIItemType.UI_GlobalGoals, "GlobalGoals", "GlobalGoals", "MNU_GlobalGoals".GetLocalized(), "GlobalGoals.ebk", "")  },
            {ItemType.GalaxyWatchCurrent, new BnRItemType(ItemType.GalaxyWatchCurrent, BnRCategory.GalaxyWearable_Category, BnRUIItemType.UI_GalaxyWatchCurrent, "GalaxyWatchCurrent", "GalaxyWatchCurrent", "GalaxyWatchCurrent".GetLocalized(), "GalaxyWatchCurrent.ebk", "")},
            {ItemType.GalaxyWatchBackup, new BnRItemType(ItemType.GalaxyWatchBackup, BnRCategory.GalaxyWearable_Category, BnRUIItemType.UI_GalaxyWatchBackup, "GalaxyWatchBackup", "GalaxyWatchBackup", "GalaxyWatchBackup".GetLocalized(), "GalaxyWatchBackup.ebk", "")},
            {ItemType.WearablePlugin, new BnRItemType(ItemType.WearablePlugin, BnRCategory.GalaxyWearable_Category, BnRUIItemType.UI_WearablePlugin, "WearablePlugin", "WearablePlugin", "MNU_Plugin".GetLocalized(), "WearablePlugin.ebk", "")},
            {ItemType.Apple_VoiceMemo, new BnRItemType(ItemType.Apple_VoiceMemo, BnRCategory.Audio_Category, BnRUIItemType.UI_VoiceMemo, "Apple_VoiceMemo", "Apple_VoiceMemo", "MNU_VoiceMemo".GetLocalized(), "", "")},
            {ItemType.Photo, new BnRItemType(ItemType.Photo, BnRCategory.Images_Category, BnRUIItemType.UI_Images, "Photo", "Photo", "MNU_Image1".GetLocalized(), "", "")},
            {ItemType.Music, new BnRItemType(ItemType.Music, BnRCategory.Audio_Category, BnRUIItemType.UI_Music, "Music", "Music", "MNU_Music".GetLocalized(), "", "")},
            {ItemType.MusicSetting, new BnRItemType(ItemType.MusicSetting, BnRCategory.Audio_Category, BnRUIItemType.UI_None, "MusicSetting", "MusicSetting", "MusicSetting", "MusicSetting.ebk", "")},
            {ItemType.MusicSettingCHN, new BnRItemType(ItemType.MusicSettingCHN, BnRCategory.Audio_Category, BnRUIItemType.UI_None, "MusicSettingCHN", "MusicSettingCHN", "MusicSettingCHN", "MusicSettingCHN.ebk", "")},
            {ItemType.Video, new BnRItemType(ItemType.Video, BnRCategory.Videos_Category, BnRUIItemType.UI_Video, "Video", "Video", "MNU_Video".GetLocalized(), "", "")},
            {ItemType.GalleryEvent, new BnRItemType(ItemType.GalleryEvent, BnRCategory.Images_Category, BnRUIItemType.UI_None, "GalleryEvent", "GalleryEvent", "GalleryEvent", "GalleryEvent.ebk", "")},
            {ItemType.GallerySetting, new BnRItemType(ItemType.GallerySetting, BnRCategory.Images_Category, BnRUIItemType.UI_None, "GallerySetting", "GallerySetting", "GallerySetting", "GallerySetting.ebk", "")},
            {ItemType.Gallerylocation, new BnRItemType(ItemType.Gallerylocation, BnRCategory.Images_Category, BnRUIItemType.UI_None, "Gallerylocation", "Gallerylocation", "Gallerylocation", "Gallerylocation.ebk", "")},
            {ItemType.MediaSearch , new BnRItemType(ItemType.MediaSearch , BnRCategory.Images_Category, BnRUIItemType.UI_None, "MediaSearch", "MediaSearch", "MediaSearch" , "MediaSearch.ebk", "")},
            {ItemType.GalleryPetService, new BnRItemType(ItemType.GalleryPetService, BnRCategory.Images_Category, BnRUIItemType.UI_None, "GalleryPetService", "GalleryPetService", "GalleryPetService", "GalleryPetService.ebk", "")},
            {ItemType.Photo_Origin, new BnRItemType(ItemType.Photo_Origin, BnRCategory.Images_Category, BnRUIItemType.UI_None, "Photo_Origin", "Photo_Origin", "Photo_Origin", "Photo_Origin.ebk", "")},
            {ItemType.Video_Origin, new BnRItemType(ItemType.Video_Origin, BnRCategory.Videos_Category, BnRUIItemType.UI_None, "Video_Origin", "Video_Origin", "Video_Origin", "Video_Origin.ebk", "")},
            {ItemType.Usertag, new BnRItemType(ItemType.Usertag, BnRCategory.Images_Category, BnRUIItemType.UI_None, "Usertag", "Usertag", "Usertag", "Usertag.ebk", "")  },
            {ItemType.QuavilorVoiceRecord, new BnRItemType(ItemType.QuavilorVoiceRecord, BnRCategory.Audio_Category, BnRUIItemType.UI_None, "SamsungVoiceRecord", "SamsungVoiceRecord", "SamsungVoiceRecord", "SamsungVoiceRecord.ebk", "")},
            {ItemType.Podcast, new BnRItemType(ItemType.Podcast, BnRCategory.Apps_Category, BnRUIItemType.UI_Podcast, "Podcast", "Podcast", "MNU_Podcast".GetLocalized(), "", "")},
            {ItemType.Docs, new BnRItemType(ItemType.Docs, BnRCategory.DocFiles_Category, BnRUIItemType.UI_Doc, "Docs", "Docs","MNU_Docs".GetLocalized(), "", "")},
            {ItemType.Others, new BnRItemType(ItemType.Others, BnRCategory.DocFiles_Category, BnRUIItemType.UI_Others, "Others", "Others", "MSG_OtherContentFiles".GetLocalized(), "", "")},
            {ItemType.VoiceMemo, new BnRItemType(ItemType.VoiceMemo, BnRCategory.Audio_Category, BnRUIItemType.UI_VoiceMemo, "VoiceMemo", "VoiceMemo", "MNU_VoiceMemo".GetLocalized(), "", "")},
            {ItemType.Playlist, new BnRItemType(ItemType.Playlist, BnRCategory.Audio_Category, BnRUIItemType.UI_PlayList, "Playlist", "Playlist", "MNU_Playlists".GetLocalized(), "", "")},
            {ItemType.Lyrics, new BnRItemType(ItemType.Lyrics, BnRCategory.Audio_Category, BnRUIItemType.UI_None, "Lyrics", "Lyrics", "", "", "")},
            {ItemType.EtcFile, new BnRItemType(ItemType.EtcFile, BnRCategory.DocFiles_Category, BnRUIItemType.UI_None, "EtcFile", "EtcFile", "MNU_File".GetLocalized(), "", "")},
            {ItemType.EtcFolder, new BnRItemType(ItemType.EtcFolder, BnRCategory.DocFiles_Category, BnRUIItemType.UI_EtcFolder, "EtcFolder", "EtcFolder", "MU_DownloadFolder1".GetLocalized(), "", "")},
            {ItemType.EBook, new BnRItemType(ItemType.EBook, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "EBook", "EBook", "MNU_EBOOK".GetLocalized(), "", "")},
            {ItemType.StoryAlbum, new BnRItemType(ItemType.StoryAlbum, BnRCategory.Apps_Category, BnRUIItemType.UI_StoryAlbum, "Storyalbum", "Storyalbum", "MNU_StoryAlbum".GetLocalized(), "Storyalbum\\", "")},
            {ItemType.Application, new BnRItemType(ItemType.Application, BnRCategory.Apps_Category, BnRUIItemType.UI_Application, "Application", "Application", "MNU_Application".GetLocalized(), "Application\\", "")},
            {ItemType.ApkBlackList, new BnRItemType(ItemType.ApkBlackList, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "ApkBlackList", "ApkBlackList", "ApkBlackList", "ApkBlackList.ebk", "")},
            {ItemType.ApkDenyList, new BnRItemType(ItemType.ApkDenyList, BnRCategory.Apps_Category, BnRUIItemType.UI_None, "ApkDenyList", "ApkDenyList", "ApkDenyList", "ApkDenyList.ebk", "")},
            {ItemType.AREmoji, new BnRItemType(ItemType.AREmoji, BnRCategory.Apps_Category, BnRUIItemType.UI_AREmoji, "AR Emoji", "AREmoji", "MNU_AREmoji".GetLocalized(), "", "")},
            {ItemType.PenUp , new BnRItemType(ItemType.PenUp , BnRCategory.Apps_Category, BnRUIItemType.UI_PenUp,"PenUp", "PenUp", "MNU_PenUp".GetLocalized(), "PenUp.ebk", "" )},
            {ItemType.Email, new BnRItemType(ItemType.Email, BnRCategory.Apps_Category, BnRUIItemType.UI_Email, "Email", "Email", "MNU_Email".GetLocalized(), "Email.ebk", "Email.bk")},
            {ItemType.Wallpaper, new BnRItemType(ItemType.Wallpaper, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "Wallpaper", "Wallpaper", "MNU_Wallpaper1".GetLocalized(), "Wallpaper.ebk", "Wallpaper.swp")},
            {ItemType.HomeScreen, new BnRItemType(ItemType.HomeScreen, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "HomeScreen", "HomeScreen", "MSG_HomeScreen".GetLocalized(), "HomeScreen.ebk", "HomeScreen.shc")},
            {ItemType.LockScreen, new BnRItemType(ItemType.LockScreen, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "LockScreen", "LockScreen", "MNU_LockScreen".GetLocalized(), "LockScreen.ebk", "LockScreen.sls")},
            {ItemType.GalleryWidget, new BnRItemType(ItemType.GalleryWidget, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "GalleryWidget", "GalleryWidget", "GalleryWidget", "GalleryWidget.ebk" , "")},
            {ItemType.ShortcutManager , new BnRItemType(ItemType.ShortcutManager, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "ShortcutManager", "ShortcutManager" , "ShortcutManager" , "ShortcutManager.ebk" , "" )},
            {ItemType.DesktopLauncher , new BnRItemType(ItemType.DesktopLauncher, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DesktopLauncher", "DesktopLauncher", "DesktopLauncher", "DesktopLauncher.ebk" , "")},
            {ItemType.SNoteWidget , new BnRItemType(ItemType.SNoteWidget , BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "SNoteWidget", "SNoteWidget", "SNoteWidget" , "SNoteWidget.ebk" , "")},
            {ItemType.DualClockWidget , new BnRItemType(ItemType.DualClockWidget , BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DualClockWidget", "DualClockWidget", "DualClockWidget", "DualClockWidget.ebk" , "" )},
            {ItemType.LocationService, new BnRItemType(ItemType.LocationService, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "LocationService", "LocationService", "Location", "LocationSetting.ebk", "")},
            {ItemType.WeatherService, new BnRItemType(ItemType.WeatherService, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_App_Setting, "WeatherService", "WeatherService", "WeatherService", "WeatherService.ebk", "")},
            {ItemType.DisabledApps, new BnRItemType(ItemType.DisabledApps, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DisabledApps", "DisabledApps", "DisabledApps", "DisabledApps.ebk", "")},
            {ItemType.DailyBoard, new BnRItemType(ItemType.DailyBoard, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DailyBoard", "DailyBoard", "DailyBoard", "DailyBoard.ebk", "")},
            {ItemType.BixbyHome, new BnRItemType(ItemType.BixbyHome, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "BixbyHome", "BixbyHome", "BixbyHome", "BixbyHome.ebk", "")},
            {ItemType.ColorTheme, new BnRItemType(ItemType.ColorTheme, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "ColorTheme", "ColorTheme", "ColorTheme", "ColorTheme.ebk", "")},
            {ItemType.WallpaperSetting, new BnRItemType(ItemType.WallpaperSetting, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "WallpaperSetting", "WallpaperSetting", "WallpaperSetting", "WallpaperSetting.ebk", "")},
            {ItemType.DirectDialWidget, new BnRItemType(ItemType.DirectDialWidget, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DirectDialWidget", "DirectDialWidget", "DirectDialWidget", "DirectDialWidget.ebk", "")},
            {ItemType.SmartSuggestions, new BnRItemType(ItemType.SmartSuggestions, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "SmartSuggestions", "SmartSuggestions", "SmartSuggestions", "SmartSuggestions.ebk", "")},
            {ItemType.Theme, new BnRItemType(ItemType.Theme, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "Theme", "Theme", "Theme", "Theme.ebk", "")},
            {ItemType.DynamicLockScreen, new BnRItemType(ItemType.DynamicLockScreen, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "DynamicLockScreen", "DynamicLockScreen", "DynamicLockScreen", "DynamicLockScreen.ebk", "")},
            {ItemType.MyPlaceWidget, new BnRItemType(ItemType.MyPlaceWidget, BnRCategory.HomeScreen_Category, BnRUIItemType.UI_HomeScreen, "MyPlaceWidget", "MyPlaceWidget", "MyPlaceWidget", "MyPlaceWidget.ebk", "")},
            {ItemType.QuaviLorPass, new BnRItemType(ItemType.QuaviLorPass, BnRCategory.Apps_Category, BnRUIItemType.UI_QuaviLorPass, "SamSungPass", "SamSungPass", "MNU_SamSungPass".GetLocalized(), "", "")},
            {ItemType.Certificate, new BnRItemType(ItemType.Certificate, BnRCategory.DocFiles_Category, BnRUIItemType.UI_None, "Certificate", "Certificate", "MNU_Certificate".GetLocalized(), "", "")},
            {ItemType.Bookmark, new BnRItemType(ItemType.Bookmark, BnRCategory.Apps_Category, BnRUIItemType.UI_Bookmark, "Bookmark", "Bookmark", "MNU_ItemBookmark".GetLocalized(), "", "")},
            {ItemType.WiFi , new BnRItemType(ItemType.WiFi , BnRCategory.Settings_Category, BnRUIItemType.UI_Wifi,"WIFI", "WIFI", "MNU_WiFiSettings".GetLocalized(), "WIFI.ebk", "WIFI.swi"  )},
            {ItemType.HotSpotSetting, new BnRItemType(ItemType.HotSpotSetting, BnRCategory.Settings_Category, BnRUIItemType.UI_Wifi, "HotSpotSetting", "HotSpotSetting", "HotSpotSetting", "HotSpotSetting.ebk", "")},
            {ItemType.BlueTooth , new BnRItemType(ItemType.BlueTooth , BnRCategory.Settings_Category, BnRUIItemType.UI_Bluetooth,"BlueTooth", "BlueTooth", "MNU_Bluetooth".GetLocalized(), "BlueTooth.ebk", "" )},
            {ItemType.BTList, new BnRItemType(ItemType.BTList, BnRCategory.Settings_Category, BnRUIItemType.UI_Bluetooth, "BTList", "BTList", "BTList", "BTList.ebk", "")},
            {ItemType.Radio, new BnRItemType(ItemType.Radio, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "Radio", "Radio", "MNU_Radio".GetLocalized(), "Radio.ebk", "Radio.sra")},
            {ItemType.MyFiles, new BnRItemType(ItemType.MyFiles, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "MyFiles", "MyFiles", "MNU_MyFiles".GetLocalized(), "MyFiles.ebk", "")},
            {ItemType.NetworkStorage, new BnRItemType(ItemType.NetworkStorage, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "NetworkStorage", "NetworkStorage", "NetworkStorage", "NetworkStorage.ebk", "")},
            {ItemType.GameLauncher, new BnRItemType(ItemType.GameLauncher, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "GameLauncher", "GameLauncher", "MNU_GameLauncher".GetLocalized(), "GameLauncher.ebk", "")},
            {ItemType.Camera , new BnRItemType(ItemType.Camera , BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings,"Camera", "Camera", "MNU_SSPC_Camera".GetLocalized(), "Camera.ebk", "" )},
            {ItemType.EditingAssets, new BnRItemType(ItemType.EditingAssets, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "EditingAssets", "EditingAssets", "MNU_EditingAssets".GetLocalized(), "EditingAssets.ebk", "")},
            {ItemType.CustomStickers, new BnRItemType(ItemType.CustomStickers, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "CustomStickers", "CustomStickers", "CustomStickers", "CustomStickers.ebk", "")},
            {ItemType.VideoPlayerSetting, new BnRItemType(ItemType.VideoPlayerSetting, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "VideoPlayerSetting", "VideoPlayerSetting", "VideoPlayerSetting", "VideoPlayerSetting.ebk", "")},
            {ItemType.BixbyVision, new BnRItemType(ItemType.BixbyVision, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "BixbyVision", "BixbyVision", "BixbyVision", "BixbyVision.ebk", "")},
            {ItemType.Studio, new BnRItemType(ItemType.Studio, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "Studio", "Studio", "Studio", "Studio.ebk", "")},
            {ItemType.GalaxyStore, new BnRItemType(ItemType.GalaxyStore, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "GalaxyStore", "GalaxyStore", "GalaxyStore", "GalaxyStore.ebk", "")},
            {ItemType.GalaxyThemes, new BnRItemType(ItemType.GalaxyThemes, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "GalaxyThemes", "GalaxyThemes", "GalaxyThemes", "GalaxyThemes.ebk", "")},
            {ItemType.AremojiSticker, new BnRItemType(ItemType.AremojiSticker, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "AremojiSticker", "AremojiSticker", "AremojiSticker", "AremojiSticker.ebk", "")},
            {ItemType.AremojiSettings, new BnRItemType(ItemType.AremojiSettings, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "AremojiSettings", "AremojiSettings", "AremojiSettings", "AremojiSettings.ebk", "")},
            {ItemType.PhotoEditorSetting, new BnRItemType(ItemType.PhotoEditorSetting, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "PhotoEditorSetting", "PhotoEditorSetting", "PhotoEditorSetting", "PhotoEditorSetting.ebk", "")},
            {ItemType.Adaptive_settings , new BnRItemType(ItemType.Adaptive_settings , BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings,"Adaptive_settings", "Adaptive_settings", "Adaptive_settings" , "Adaptive_settings.ebk", "" )},
            {ItemType.InterpreterSetting, new BnRItemType(ItemType.InterpreterSetting, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "InterpreterSetting", "InterpreterSetting", "InterpreterSetting", "InterpreterSetting.ebk", "")},
            {ItemType.SVoiceSetting, new BnRItemType(ItemType.SVoiceSetting, BnRCategory.Settings_Category, BnRUIItemType.UI_Apps_Settings, "SVoiceSetting", "SVoiceSetting", "SVoiceSetting", "SVoiceSetting.ebk", "")},
            {ItemType.RuneStone, new BnRItemType(ItemType.RuneStone, BnRCategory.Settings_Category, BnRUIItemType.UI_RuneStone, "RuneStone", "RuneStone", "MNU_RuneStone".GetLocalized(), "RuneStone.ebk", "")},
            {ItemType.PersonalDataCore, new BnRItemType(ItemType.PersonalDataCore, BnRCategory.Settings_Category, BnRUIItemType.UI_RuneStone, "PersonalDataCore", "PersonalDataCore", "PersonalDataCore".GetLocalized(), "PersonalDataCore.ebk", "")},
            {ItemType.CMC, new BnRItemType(ItemType.CMC, BnRCategory.Settings_Category, BnRUIItemType.UI_RuneStone, "CMC", "CMC", "CMC", "CMC.ebk", "")},
            {ItemType.Preferences , new BnRItemType(ItemType.Preferences , BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting,"Preferences", "Preferences", "MNU_Settings".GetLocalized(), "", "" )},
            {ItemType.Network, new BnRItemType(ItemType.Network, BnRCategory.Settings_Category, BnRUIItemType.UI_Network, "Network", "Network", "MSG_NetworkSettings".GetLocalized(), "Network.bk", "")},
            {ItemType.Configuration , new BnRItemType(ItemType.Configuration , BnRCategory.Settings_Category, BnRUIItemType.UI_Configurations,"Configuration", "Configuration" , "MNU_PhoneSettingsAndPermissions".GetLocalized(), "Configuration.bk", "" )},
            {ItemType.Accessibility, new BnRItemType(ItemType.Accessibility, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Accessibility", "Accessibility", "Accessibility", "Accessibility.ebk", "")},
            {ItemType.Languages, new BnRItemType(ItemType.Languages, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Languages", "Languages", "Languages", "Language.ebk", "")},
            {ItemType.SafetySetting, new BnRItemType(ItemType.SafetySetting, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "SafetySetting", "SafetySetting", "SafetySetting", "SafetySetting.ebk", "")},
            {ItemType.PeopleStripe, new BnRItemType(ItemType.PeopleStripe, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "PeopleStripe", "PeopleStripe", "PeopleStripe", "PeopleStripe.ebk", "")},
            {ItemType.CocktailBarService, new BnRItemType(ItemType.CocktailBarService, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "CocktailBarService", "CocktailBarService", "CocktailBarService", "CocktailBarService.ebk","")},
            {ItemType.AODService, new BnRItemType(ItemType.AODService, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "AODService", "AODService", "AODService", "AODService.ebk", "")},
            {ItemType.TaskEdgePanel, new BnRItemType(ItemType.TaskEdgePanel, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "TaskEdgePanel", "TaskEdgePanel", "TaskEdgePanel", "TaskEdgePanel.ebk", "")},
            {ItemType.AppsEdgePanel, new BnRItemType(ItemType.AppsEdgePanel, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "AppsEdgePanel", "AppsEdgePanel", "AppsEdgePanel", "AppsEdgePanel.ebk", "")},
            {ItemType.Firewall, new BnRItemType(ItemType.Firewall, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Firewall", "Firewall", "Firewall", "Firewall.ebk", "")},
            {ItemType.SocialAppKey, new BnRItemType(ItemType.SocialAppKey, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "SocialAppKey", "SocialAppKey", "SocialAppKey", "SocialAppKey.ebk", "")},
            {ItemType.Shortcut3x3, new BnRItemType(ItemType.Shortcut3x3, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Shortcut3x3", "Shortcut3x3", "Shortcut3x3", "Shortcut3x3.ebk", "")},
            {ItemType.QuickPanel, new BnRItemType(ItemType.QuickPanel, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "QuickPanel", "QuickPanel", "QuickPanel", "QuickPanel.ebk", "")},
            {ItemType.GlobalSettings, new BnRItemType(ItemType.GlobalSettings, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "GlobalSettings", "GlobalSettings", "GlobalSettings", "GlobalSettings.ebk", "")},
            {ItemType.Notification, new BnRItemType(ItemType.Notification, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Notification", "Notification", "Notification", "Notification.ebk", "")},
            {ItemType.Font, new BnRItemType(ItemType.Font, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Font", "Font", "Font", "Font.ebk", "")},
            {ItemType.DisplayManager, new BnRItemType(ItemType.DisplayManager, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "DisplayManager", "DisplayManager", "DisplayManager", "DisplayManager.ebk", "")},
            {ItemType.ClipBoard, new BnRItemType(ItemType.ClipBoard, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "ClipBoard", "ClipBoard", "ClipBoard", "ClipBoard.ebk", "")},
            {ItemType.EdgeLighting, new BnRItemType(ItemType.EdgeLighting, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "EdgeLighting", "EdgeLighting", "EdgeLighting", "EdgeLighting.ebk", "")},
            {ItemType.Ringtone, new BnRItemType(ItemType.Ringtone, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Ringtone", "Ringtone", "MNU_Ringtones".GetLocalized(), "AsyncRingtone\\", "")},
            {ItemType.Location , new BnRItemType(ItemType.Location , BnRCategory.Settings_Category, BnRUIItemType.UI_Location,"LocationServiceVzw", "LocationServiceVzw", "MNU_LocationService".GetLocalized(), "LocationServiceVzw.ebk", "LocationServiceVzw.slv" )},
            {ItemType.DefaultApps, new BnRItemType(ItemType.DefaultApps, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "DefaultApps", "DefaultApps", "DefaultApps", "DefaultApps.ebk", "")},
            {ItemType.Hotkey, new BnRItemType(ItemType.Hotkey, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "Hotkey", "Hotkey", "Hotkey", "Hotkey.ebk", "")},
            {ItemType.ToolsEdgePanel, new BnRItemType(ItemType.ToolsEdgePanel, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "ToolsEdgePanel", "ToolsEdgePanel", "ToolsEdgePanel", "ToolsEdgePanel.ebk", "")},
            {ItemType.DeviceControls, new BnRItemType(ItemType.DeviceControls, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "DeviceControls", "DeviceControls", "DeviceControls", "DeviceControls.ebk", "")},
            {ItemType.EmergencySos, new BnRItemType(ItemType.EmergencySos, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "EmergencySos", "EmergencySos", "EmergencySos", "EmergencySos.ebk", "")},
            {ItemType.RuntimePermision, new BnRItemType(ItemType.RuntimePermision, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "RuntimePermision", "RuntimePermision", "RuntimePermision", "RuntimePermision.ebk", "")},
            {ItemType.VideoCallEffects, new BnRItemType(ItemType.VideoCallEffects, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "VideoCallEffects", "VideoCallEffects", "VideoCallEffects", "VideoCallEffects.ebk", "")},
            {ItemType.VolumeMonitor, new BnRItemType(ItemType.VolumeMonitor, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "VolumeMonitor", "VolumeMonitor", "VolumeMonitor", "VolumeMonitor.ebk", "")},
            {ItemType.PhotoScreenSaver, new BnRItemType(ItemType.PhotoScreenSaver, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "PhotoScreenSaver", "PhotoScreenSaver", "PhotoScreenSaver", "PhotoScreenSaver.ebk", "")},
            {ItemType.ContextEngine, new BnRItemType(ItemType.ContextEngine, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "ContextEngine", "ContextEngine", "ContextEngine", "ContextEngine.ebk", "")},
            {ItemType.StoreSticker, new BnRItemType(ItemType.StoreSticker, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "StoreSticker", "StoreSticker", "StoreSticker", "StoreSticker.ebk", "")},
            {ItemType.ManageStorage, new BnRItemType(ItemType.ManageStorage, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "ManageStorage", "ManageStorage", "ManageStorage", "ManageStorage.ebk", "")},
            {ItemType.ModesAndRoutines, new BnRItemType(ItemType.ModesAndRoutines, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "ModesAndRoutines", "ModesAndRoutines", "ModesAndRoutines", "ModesAndRoutines.ebk", "")},
            {ItemType.SmartManager, new BnRItemType(ItemType.SmartManager, BnRCategory.Settings_Category, BnRUIItemType.UI_App_Setting, "SmartManager", "SmartManager", "SmartManager", "SmartManager.ebk", "")},
            {ItemType.END_ITEM, new BnRItemType(ItemType.END_ITEM, BnRCategory.END_CATEGORY, BnRUIItemType.UI_None, "END_ITEM", "END_ITEM", "END_ITEM", "", "")},
            {ItemType.fakeITEM, new BnRItemType(ItemType.fakeITEM, BnRCategory.END_CATEGORY, BnRUIItemType.UI_None, "fake_ITEM", "fake_ITEM", "fake_ITEM", "", "")}
        };
        
        /// <summary>
        /// Maps each sync item type to a view-model Type rather than to an instance, so a caller
        /// gets a Type and must create or resolve the object itself. Task maps to
        /// SyncPreferencesTodoViewModel. Only Contact, Calendar and Task have entries, so an
        /// indexer lookup with any other SyncItemType throws KeyNotFoundException. Marking the
        /// field readonly fixes only the field reference. The dictionary still accepts Add and
        /// Remove, and every user of this shared instance sees any such change.
        /// </summary>
        public static readonly Dictionary<SyncItemType, Type> SyncItemTypesToViewModelDictionary = new()
        {
            { SyncItemType.Contact, typeof(SyncPreferencesContactsViewModel) },
            { SyncItemType.Calendar, typeof(SyncPreferencesCalendarViewModel) },
            { SyncItemType.Task, typeof(SyncPreferencesTodoViewModel) }
        };
        
        /// <summary>
        /// Lists, per category, the item types that belong to it, using the ItemCategory arrays
        /// brought in from BnRTypes by the using static directive. Its ten keys are the same ten
        /// categories that have a restore page type, so each of those categories has both a page
        /// and an item list. END_CATEGORY has no entry. This field can be reassigned, unlike the
        /// readonly tables above. Arrays are reference types, so changing an element through this
        /// table changes the same array object that was read at initialization.
        /// </summary>
        public static Dictionary<BnRCategory, ItemType[]> CategoryListItemDictionary = new()
        {
            { BnRCategory.CallContacts_Category, ItemCategoryCallContacts },
            { BnRCategory.Messages_Category, ItemCategoryMessages },
            { BnRCategory.HomeScreen_Category, ItemCategoryHomeScreen },
            { BnRCategory.Settings_Category, ItemCategorySettings },
            { BnRCategory.Apps_Category, ItemCategoryApps },
            { BnRCategory.GalaxyWearable_Category, ItemCategoryGalaxyWearable },
            { BnRCategory.Images_Category, ItemCategoryImages },
            { BnRCategory.Videos_Category, ItemCategoryVideos },
            { BnRCategory.Audio_Category, ItemCategoryAudio },
            { BnRCategory.DocFiles_Category, ItemCategoryDocFiles },
        };

        /// <summary>
        /// Extension method that copies the string stored under key into text. It asks only for
        /// IDictionary with string values, so it accepts any such implementation. None of the
        /// tables above have string values, so it does not apply to them. The bool result of
        /// TryGetValue is dropped, so a missing key and a key stored with a null value both leave
        /// text null. Callers that need to tell these apart must call TryGetValue themselves. For
        /// example, with a dictionary holding 1 → "a", key 1 gives "a" and key 2 gives null.
        /// Calling it on a null dictionary throws NullReferenceException.
        /// </summary>
        public static void GetTextFromDictionary<T>(this IDictionary<T, string> dictionary, T key, out string text)
        {
            // The out parameter must be assigned on every normal return, so text is set even when
            // the key is absent. For a Dictionary, a missing key sets text to default(string),
            // which is null, and throws no exception. For a Dictionary, a null key throws
            // ArgumentNullException instead of returning.
            dictionary.TryGetValue(key, out text);
        }
    }
}
