/*
 * Converts native memory blocks from a backup-and-restore library into the app's observable view
 * models. Each public method takes a pointer, usually with an element count, to a contiguous
 * native array. It steps through the array by the unmanaged size of the element struct, copies
 * each element with Marshal.PtrToStructure and maps its fields onto a model. Nested arrays such as
 * folder files, secure folder categories, OBB files and the backup category detail are walked the
 * same way, through pointers held in the parent struct. MarshalToBackupCategoryInfo builds one
 * BackupDataItem by reusing the message, application, wearable, settings and multimedia
 * converters, and no method releases the native memory it reads.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Core.Models.OutlookSync;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Utils
{
    /// <summary>
    /// Holds no state, and each call builds new collections, so results from separate calls share
    /// no objects. Callers must pass pointers that stay valid for the whole call and counts that
    /// match the native arrays, because nothing here checks bounds.
    /// </summary>
    public static class MarshalingUtil
    {
        /// <summary>
        /// Builds one MultimediaFolder per native SFolderWrapper and, inside it, one MultimediaFile
        /// per SFile that MultimediaCreator returns for the given category. Every folder starts
        /// selected, and ThumbnailPath and Cover both take the same folder image path. A count of
        /// zero or less returns an empty collection.
        /// </summary>
        public static ObservableCollection<MultimediaFolder> MarshalToMultimedia(
            int category, 
            IntPtr data, 
            int count)
        {
            ObservableCollection<MultimediaFolder> ret = new();

            // The stride between elements is the unmanaged size, not the managed one; with a
            // 40-byte struct, element 2 would start 80 bytes after data.
            int structSize = Marshal.SizeOf<SFolderWrapper>();

            for (int i = 0; i < count; i++)
            {
                // Element i starts i struct sizes past data, so a count larger than the native
                // array reads past its end.
                var ptr = IntPtr.Add(data, i * structSize);

                //structure folder
                SFolderWrapper structData = Marshal.PtrToStructure<SFolderWrapper>(ptr);

                MultimediaFolder folder = new()
                {
                    Name = structData._strFolderName,
                    ThumbnailPath = structData._strFolderImgPath,
                    Cover = structData._strFolderImgPath,
                    IsHidden = structData.IsHidden,
                    FolderPath = structData._strFolderPath,
                    Selected = true,
                };

                //files
                if (structData.countOfFiles > 0)
                {
                    ObservableCollection<MultimediaFile> files = new();
                    int filesStructSize = Marshal.SizeOf<SFile>();

                    for (int j = 0; j < structData.countOfFiles; j++)
                    {
                        // Each folder's files are reached through that folder's own _vtFile
                        // pointer, so every folder reads a separate native block.
                        var ptrFile = IntPtr.Add(structData._vtFile, j * filesStructSize);

                        SFile fileData = Marshal.PtrToStructure<SFile>(ptrFile);

                        // A null result from Create drops that file from the folder's list.
                        MultimediaFile? media = MultimediaCreator.Create(category, fileData);

                        if (media != null)
                        {
                            // The last-item flag follows the native index, not the list position.
                            // With 3 native files only the file at j = 2 gets it, and if Create
                            // returned null for that file, no kept file is flagged.
                            media.IsLastItem = j == structData.countOfFiles - 1;
                            files.Add(media);
                        }
                    }
                    //files
                    folder.Files = files;
                }
                ret.Add(folder);
            }
            //first folder
            if (ret.Count > 0)
            {
                // Only the first folder is focused, and hidden folders are not skipped here, so a
                // hidden first folder takes the focus.
                ret.FirstOrDefault()!.IsFocused = true;
            }
            return ret;
        }

        /// <summary>
        /// Wraps each native MessagePeriod in a Message, selects the first period and marks the
        /// last. With a single period both flags land on the same Message; with none the collection
        /// is empty and no flag is set.
        /// </summary>
        public static ObservableCollection<Message> MarshalToMessage(IntPtr data, int count)
        {
            ObservableCollection<Message> model = new();

            int structSize = Marshal.SizeOf<MessagePeriod>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                MessagePeriod messagePeriod = Marshal.PtrToStructure<MessagePeriod>(ptr);

                //1st time is checked
                model.Add(new Message(messagePeriod));
            }
            if (model.Count > 0)
            {
                model.FirstOrDefault()!.Selected = true;
                model.LastOrDefault()!.IsLastItem = true;   
            }

            return model;
        }

        /// <summary>
        /// Reads one SettingsWrapper that holds three native arrays and returns them under the keys
        /// "global", "connection" and "personal". A key is present only when its count is positive,
        /// so callers must look keys up rather than assume all three exist.
        /// </summary>
        public static Dictionary<string, ObservableCollection<Setting>> 
            MarshalToSettings(IntPtr data)
        {
            Dictionary<string, ObservableCollection<Setting>> ret = new();

            // The wrapper is copied once, and its array pointers are then followed separately by
            // ConvertToSetting.
            SettingsWrapper settings = Marshal.PtrToStructure<SettingsWrapper>(data);

            if (settings.CountOfGlobal > 0)
            {
                var items = ConvertToSetting(settings.Global, settings.CountOfGlobal);
                if (items != null)
                {
                    ret.Add("global", items);
                }
            }

            if (settings.CountOfconnections > 0)
            {
                var items = ConvertToSetting(settings.Connections, settings.CountOfconnections);
                if (items != null)
                {
                    ret.Add("connection", items);
                }
            }

            if (settings.CountOfpersonal > 0)
            {
                var items = ConvertToSetting(settings.Personal, settings.CountOfpersonal);
                if (items != null)
                {
                    ret.Add("personal", items);
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts count SSettings entries. The native Checked flag drives both Selected and
        /// IsSupported, so an unchecked setting starts out both unselected and unsupported.
        /// </summary>
        private static ObservableCollection<Setting>? 
            ConvertToSetting(IntPtr data, int count)
        {
            ObservableCollection<Setting> ret = new();
            int structSize = Marshal.SizeOf<SSettings>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                SSettings setting = Marshal.PtrToStructure<SSettings>(ptr);

                ret.Add(new Setting
                {
                    Name = setting.Name,
                    Description = setting.Description,
                    Size = setting.Size,
                    ItemType = setting.ItemType,
                    Selected = setting.Checked,
                    IsSupported = setting.Checked
                });
            }

            return ret;
        }


        /// <summary>
        /// Builds one Application per native ApplicationWrapper, together with its secure folders,
        /// their category items and its APK and OBB data. isRestore only changes which item types
        /// get a warning button in CheckExistNotice. The final application is flagged as the last
        /// item.
        /// </summary>
        public static ObservableCollection<Application>
          MarshalToApplication(IntPtr data, int count, bool isRestore = false)
        {
            ObservableCollection<Application> ret = new();

            int structSize = Marshal.SizeOf<ApplicationWrapper>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                ApplicationWrapper appData = Marshal.PtrToStructure<ApplicationWrapper>(ptr);

                // An app is enabled and preselected only when the native side enables it and its
                // size is non-zero; Enabled true with Size 0 yields Enable and Selected both
                // false.
                Application item = new()
                {
                    IconPath = appData.IconPath,
                    Name = appData.AppName,
                    Count = appData.Count,
                    Size = appData.Size,
                    //if disabled application, force uncheck
                    Enable = appData.Enabled && appData.Size != 0,
                    Selected = appData.Enabled && appData.Size != 0,
                    ItemType = appData.ItemType,
                    AppType = appData.AppType,
                    AdaptiveItem = appData.AdaptiveItem,
                    Description = appData.Tooltip
                };

                // Must run after item is built, because the SecureFolder_Self case reads
                // item.Enable and the Application case reads item.AppType. It only sets
                // ButtonType.
                CheckExistNotice(item, appData.Apk, isRestore);

                if (appData.CountOfSecureFolder > 0)
                {
                    ObservableCollection<Securefolder> SecureFolders = new();

                    int securefolderStructSize = Marshal.SizeOf<SecureFolderWrapper>();

                    for (int s = 0; s < appData.CountOfSecureFolder; s++)
                    {
                        var secureFolderPtr = IntPtr.Add(appData.SecureFolder, 
                            s * securefolderStructSize);

                        SecureFolderWrapper sec = 
                            Marshal.PtrToStructure<SecureFolderWrapper>(secureFolderPtr);

                        // Secure folder entries keep the native selected flag as it is, unlike the
                        // app itself, whose selection is derived from Enabled and Size.
                        Securefolder secureFolder = new()
                        {
                            IconPath = sec._strIconPath,
                            PackageName = sec._strPackageName,
                            Name = sec._strName,
                            Size = sec._ulSize,
                            Enable = sec._bEnabled,
                            Selected = sec._bSelected
                        };

                        //category arrays

                        if (sec._countOfSecureFolderCategoryItem > 0)
                        {
                            List<SecurefolderCategoryItem> categoryItems = new();

                            int secCategoryStructSize = Marshal.SizeOf<SecurefolderCategoryItem>();

                            for (int cs = 0; cs < sec._countOfSecureFolderCategoryItem; cs++)
                            {
                                var catPtr = IntPtr.Add(sec._pSecureFolderCategoryItem,
                                    cs * secCategoryStructSize);

                                // Category items are kept as the native structs themselves, with
                                // no mapping to another model.
                                SecurefolderCategoryItem cat =
                                    Marshal.PtrToStructure<SecurefolderCategoryItem>(catPtr);

                                categoryItems.Add(cat);
                            }

                            secureFolder.CategoryItems = categoryItems;
                        }

                        SecureFolders.Add(secureFolder);
                    }
                    item.SecureFolders = SecureFolders;
                }

                //apk
                ApkListWrapper apk = appData.Apk;

                // Every application gets an ApkList, even without OBB files; the raw
                // ApkListWrapper is stored next to the converted OBB array.
                ApkList items = new();

                items.apkListWrapper = apk;

                int obbFilesStructSize = Marshal.SizeOf<Obbfiles>();

                // ObbFiles is assigned only when the native count is positive; otherwise it keeps
                // the ApkList default.
                if (apk.countOfObbFiles > 0)
                {
                    List<Obbfiles> files = new();

                    for (int j = 0; j < apk.countOfObbFiles; j++)
                    {
                        var ptrOBB = IntPtr.Add(apk.pOBBFiles, j * obbFilesStructSize);

                        Obbfiles obb = Marshal.PtrToStructure<Obbfiles>(ptrOBB);

                        files.Add(obb);
                    }

                    items.ObbFiles = files.ToArray();
                }

                item.ApkFile = items;

                ret.Add(item);
            }


            if (ret.Count > 0)
            {
                // Only the last application gets IsLastItem. Unlike folders and messages, no first
                // item is focused or selected here.
                ret.LastOrDefault()!.IsLastItem = true;
            }
            return ret;
        }

        /// <summary>
        /// Picks the notice button an application row shows from its item type and the backup or
        /// restore mode. It starts from "None", so any type not listed, or a listed type whose
        /// condition fails, ends with no button.
        /// </summary>
        private static void CheckExistNotice(Application item, ApkListWrapper apk, bool isRestore)
        {
            item.ButtonType = "None";
            switch (item.ItemType)
            {
                case BnRTypes.ItemType.SecureFolder_Self:
                    if (item.Enable)
                        item.ButtonType = "SecureFolder";
                    break;
                // These three types warn only during backup, that is, when isRestore is false.
                case BnRTypes.ItemType.Calendar:
                case BnRTypes.ItemType.SPlanner:
                case BnRTypes.ItemType.Email:
                    if (!isRestore)
                        item.ButtonType = "Warning";
                    break;
                // The memo, note and KidsMode types warn only during restore.
                case BnRTypes.ItemType.Memo:
                case BnRTypes.ItemType.TMemo:
                case BnRTypes.ItemType.SMemo2:
                case BnRTypes.ItemType.TMemo2:
                case BnRTypes.ItemType.SNote:
                case BnRTypes.ItemType.SNote3:
                case BnRTypes.ItemType.NMemo:
                case BnRTypes.ItemType.QuavilorNotes:
                case BnRTypes.ItemType.KidsMode:
                    if (isRestore)
                        item.ButtonType = "Warning";
                    break;
                // Applications warn when they are Play_APK, or when their package is in
                // ConstValues.ListIMApkPkgName and the native side reports no chat history
                // support. An IM package that does support chat history gets no button.
                case BnRTypes.ItemType.Application:
                    if (item.AppType == AppType.Play_APK)
                    {
                        item.ButtonType = "Warning";
                    }
                    //IM apks
                    else if (
                        ConstValues.ListIMApkPkgName.Contains(apk.ApkPkgName)
                        && !apk.IsSupportChatHistory)
                    {
                        item.ButtonType = "Warning";
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads one WearableWrapper and returns its two arrays under "watchBackup" and
        /// "wearablePlugin". A key is added only when its count is positive.
        /// </summary>
        public static Dictionary<string, ObservableCollection<Wearable>> MarshalToWearables(
            IntPtr data)
        {
            Dictionary<string, ObservableCollection<Wearable>> ret = new();

            WearableWrapper wear = Marshal.PtrToStructure<WearableWrapper>(data);

            if (wear.CountOfWatchBackups > 0)
            {
                var items = ConvertToWearable(wear.WatchBackups, wear.CountOfWatchBackups);
                if (items != null)
                {
                    ret.Add("watchBackup", items);
                }
            }

            if (wear.CountOfWearablePlugin > 0)
            {
                var items = ConvertToWearable(wear.WearablePlugin, wear.CountOfWearablePlugin);
                if (items != null)
                {
                    ret.Add("wearablePlugin", items);
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps each SWearable to a Wearable, carrying over the watch backup id and using the
        /// native Checked flag as the initial selection.
        /// </summary>
        private static ObservableCollection<Wearable>? ConvertToWearable(IntPtr data, int count)
        {
            ObservableCollection<Wearable> ret = new();

            int structSize = Marshal.SizeOf<SWearable>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                SWearable item = Marshal.PtrToStructure<SWearable>(ptr);

                ret.Add(new Wearable
                {
                    WatchBackupId = item.WatchBackupId,
                    Name = item.Name,
                    Description = item.Description,
                    Size = item.Size,
                    ItemType = item.ItemType,
                    Selected = item.Checked
                });
            }
            return ret;
        }


        /// <summary>
        /// CategoryApplicationItemInfo is both the native layout and the returned model. Each
        /// element is copied into a new instance with its five fields set, so the returned objects
        /// hold only those fields.
        /// </summary>
        public static ObservableCollection<CategoryApplicationItemInfo> MarshalToCategoryApplicationItemInfo(
            IntPtr data,
            int count)
        {
            ObservableCollection<CategoryApplicationItemInfo> ret = new();

            int structSize = Marshal.SizeOf<CategoryApplicationItemInfo>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                CategoryApplicationItemInfo itemData =
                    Marshal.PtrToStructure<CategoryApplicationItemInfo>(ptr);

                ret.Add(new CategoryApplicationItemInfo
                {
                    ItemType = itemData.ItemType,
                    ItemName = itemData.ItemName,
                    Count = itemData.Count,
                    Size = itemData.Size,
                    IconPath = itemData.IconPath
                });
            }

            return ret;
        }

        /// <summary>
        /// LockedItem is also read with its own layout as the stride, but only ItemType is set on
        /// the returned objects.
        /// </summary>
        public static ObservableCollection<LockedItem>
            MarshalToLockedItems(IntPtr data, int count)
        {
            ObservableCollection<LockedItem> ret = new();

            int structSize = Marshal.SizeOf<LockedItem>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                LockedItem itemData = Marshal.PtrToStructure<LockedItem>(ptr);

                ret.Add(new LockedItem
                {
                    ItemType = itemData.ItemType
                });

            }
            return ret;
        }

        /// <summary>
        /// Reads one BigFolderWrapper and groups its folder paths by BnRCategory for images, audio,
        /// videos and documents. Categories with a zero count are left out of the dictionary.
        /// </summary>
        public static Dictionary<BnRCategory, ObservableCollection<BigFolder>>
           MarshalToBigfolder(IntPtr data)
        {
            Dictionary<BnRCategory, ObservableCollection<BigFolder>> ret = new();

            BigFolderWrapper bigFolders = Marshal.PtrToStructure<BigFolderWrapper>(data);

            if (bigFolders.CountOfImages > 0)
            {
                var items = ConvertToBigFolderPath(bigFolders.Images, bigFolders.CountOfImages);
                if (items != null)
                {
                    ret.Add(BnRCategory.Images_Category, items);
                }
            }

            if (bigFolders.CountOfAudio > 0)
            {
                var items = ConvertToBigFolderPath(bigFolders.Audio, bigFolders.CountOfAudio);
                if (items != null)
                {
                    ret.Add(BnRCategory.Audio_Category, items);
                }
            }


            if (bigFolders.CountOfVideos > 0)
            {
                var items = ConvertToBigFolderPath(bigFolders.Videos, bigFolders.CountOfVideos);
                if (items != null)
                {
                    ret.Add(BnRCategory.Videos_Category, items);
                }
            }


            if (bigFolders.CountOfDocFiles > 0)
            {
                var items = ConvertToBigFolderPath(bigFolders.DocFiles, bigFolders.CountOfDocFiles);
                if (items != null)
                {
                    ret.Add(BnRCategory.DocFiles_Category, items);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns new BigFolder instances that hold only FolderPath, with BigFolder's own
        /// unmanaged size as the stride.
        /// </summary>
        private static ObservableCollection<BigFolder>? 
            ConvertToBigFolderPath(IntPtr data, int count)
        {
            ObservableCollection<BigFolder> ret = new();
            int structSize = Marshal.SizeOf<BigFolder>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                BigFolder setting = Marshal.PtrToStructure<BigFolder>(ptr);

                ret.Add(new BigFolder
                {
                    FolderPath = setting.FolderPath
                });
            }

            return ret;
        }

        /// <summary>
        /// Lists backup data entries. DataType is cast to BackupDataType, IsApple is true exactly
        /// when the raw value is 2, and every entry starts with IsLoaded false.
        /// </summary>
        public static ObservableCollection<BackupDataItem>
          MarshalToBackupDataInfo(IntPtr data, int count)
        {
            ObservableCollection<BackupDataItem> ret = new();

            int structSize = Marshal.SizeOf<SBackupDataInfo>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                SBackupDataInfo itemData = Marshal.PtrToStructure<SBackupDataInfo>(ptr);

                ret.Add(new BackupDataItem
                {
                    Path = itemData.Path,
                    Name = itemData.Name,
                    Date = itemData.Date,
                    DataMode = itemData.DataMode,
                    UserInputName = itemData.UserInputName,
                    DataType = (BackupDataType)itemData.DataType,
                    IsApple = itemData.DataType == 2,
                    IsOldMode = itemData.IsOldMode,
                    IsRemoved = itemData.IsRemoved,
                    IsLoaded = false
                });

            }
            return ret;

        }

        /// <summary>
        /// Builds a BackupDataItem from two native inputs: data, a single SCategoryItemDataWrapper
        /// with the per-category detail, and items, an array of count SCategoryItemInfo summaries.
        /// </summary>
        public static BackupDataItem MarshalToBackupCategoryInfo(
            IntPtr items,
            int count,
            IntPtr data)
        {
            BackupDataItem ret = new();

            // Must run before the loop, because the category rule below checks
            // ListBnRSupportedItems, and this call fills that list.
            ConvertCategoryItemData(data, ret);

            ret.BackupCategoryItems = new();

            int structSize = Marshal.SizeOf<SCategoryItemInfo>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(items, i * structSize);

                SCategoryItemInfo itemData = Marshal.PtrToStructure<SCategoryItemInfo>(ptr);

                // A category is selected only if it is supported. It has a detail page if it is
                // supported, or if its raw category value is 4 even when unsupported.
                BackupCategoryItem item = new()
                {
                    Category = (BnRCategory)itemData.Category,
                    CountOfCategoryItems = itemData.Count,
                    SizeOfCategoryItems = itemData.Size,
                    IsSupported = itemData.Supported,
                    Selected = itemData.Supported,
                    HasDetailPage = itemData.Supported || itemData.Category == 4,
                    SizeOfExternal = itemData.ExternalSize,
                    CategoryDescription = itemData.Description, 
                };
                // Example: a supported entry with raw category 2 first gets HasDetailPage true,
                // then loses it when the supported-item list contains 10. Without 10 in the list
                // it keeps the detail page.
                if (itemData.Category == 2 && ret.ListBnRSupportedItems.Contains(10))
                {
                    item.HasDetailPage = false;
                }

                ret.BackupCategoryItems.Add(item);
            }
            return ret;

        }

        /// <summary>
        /// Fills the per-category detail of backupData in a fixed order: supported item ids,
        /// contact accounts, messages, applications, wearables, settings and multimedia.
        /// Applications are converted with isRestore set to true, so their warning buttons follow
        /// the restore rules.
        /// </summary>
        private static void ConvertCategoryItemData(IntPtr data, BackupDataItem backupData)
        {
            SCategoryItemDataWrapper items = Marshal.PtrToStructure<SCategoryItemDataWrapper>(data);

            backupData.ListBnRSupportedItems = new();

            for (int i = 0; i < items.BnRSupportedItemsCount; i++)
            {
                // Supported items are a plain int array, so the stride is sizeof(int), four bytes;
                // entry 3 is read 12 bytes past BnRSupportedItems.
                int supported = Marshal.PtrToStructure<int>(
                                    IntPtr.Add(items.BnRSupportedItems, i * sizeof(int)));
                backupData.ListBnRSupportedItems.Add(supported);
                    
            }


            backupData.ContactItems = new();

            int structSizeContacts = Marshal.SizeOf<SContactItem>();

            for (int i = 0; i < items.ContactAccountsCount; i++)
            {
                var ptr = IntPtr.Add(items.ContactAccounts, i * structSizeContacts);

                SContactItem itemData = Marshal.PtrToStructure<SContactItem>(ptr);

                // Contact accounts take their name from ContactType, and Selected follows
                // Supported.
                backupData.ContactItems.Add(new ContactAccount
                {
                    Name = itemData.ContactType,
                    Count = itemData.Count,
                    Size = itemData.Size,
                    IsSupported = itemData.Supported,
                    Selected = itemData.Supported
                });
            }

            // Only the last contact account is flagged, and an empty list gets no flag.
            if (backupData.ContactItems.Count > 0)
            {
                backupData.ContactItems!.LastOrDefault()!.IsLastItem = true;
            }

            //Messages
            backupData.MessagePeriods = MarshalToMessage(items.MessagePeriods, items.MessagePeriodsCount);

            //Apps
            backupData.Applications = MarshalToApplication(
                items.Applications, items.ApplicationsCount, true);

            //Wearables
            backupData.Wearables = MarshalToWearables(items.Wearables);

            //Settings
            backupData.Settings = MarshalToSettings(items.Settings);

            backupData.Multimedia = new();

            if (items.MultimediasCount > 0)
            {
            
                // Each SMediaItemWrapper names a category and points at that category's folder
                // array, which MarshalToMultimedia converts.
                int mediaStructSize = Marshal.SizeOf<SMediaItemWrapper>();

                for (int i = 0; i < items.MultimediasCount; i++)
                {
                    var ptrMultimedias = IntPtr.Add(items.Multimedias, i * mediaStructSize);

                    SMediaItemWrapper media = Marshal.PtrToStructure<SMediaItemWrapper>(ptrMultimedias);

                    // This call already focuses the first native folder, which may be a hidden
                    // one; focus is set again below on the first visible folder.
                    var medias = MarshalToMultimedia(media.Category, media.MediaData, media.CountOfData);

                    if (medias != null)
                    {
                        // The raw category becomes the dictionary key, and Add throws if two media
                        // entries carry the same category.
                        var b = (BnRCategory)media.Category;

                        BackupMultiMediaInfo info = new();

                        foreach (var item in medias)
                        {
                            if (item.IsHidden)
                            {
                                // Hidden folders are not listed as folders; their files go into
                                // HiddenFiles. Files from all hidden folders are combined.
                                foreach (var file in item.Files)
                                {
                                    info.HiddenFiles.Files.Add(file);
                                }
                            }
                            else
                            {
                                info.Folders.Add(item);
                            }
                        }

                        // Adding files does not update the counts, as setting Files would.
                        info.HiddenFiles.RefreshQuantityFilesSelected();

                        // The first listed folder gets the focus, also when a hidden folder came
                        // first in the native list.
                        if (info.Folders.Count > 0)
                        {
                            info.Folders.FirstOrDefault()!.IsFocused = true;
                        }
                        backupData.Multimedia.Add(b, info);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a single SManualRestoreInfo into a ManualRestoreItem and casts the raw ItemType
        /// to the ItemType enum.
        /// </summary>
        public static ManualRestoreItem MarshalToRestoreManualFileInfo(IntPtr data)
        {
            ManualRestoreItem ret = new();

            SManualRestoreInfo item = Marshal.PtrToStructure<SManualRestoreInfo>(data);

            ret.Path = item.Path;
            ret.Name = item.Name;
            ret.SavedTime = item.SavedTime;
            ret.ItemType = (ItemType)item.ItemType;

            return ret;
        }

        /// <summary>
        /// Reads one SBackupDataInfoWrapper, which holds an embedded backup entry plus a status and
        /// an error message. The entry is mapped as in MarshalToBackupDataInfo, with Date kept as
        /// the native string, and the status and message are passed through unchanged.
        /// </summary>
        public static AddBackupHistoryResult MarshalToAddBackupHistoryResult(IntPtr data)
        {
            AddBackupHistoryResult ret = new();

            SBackupDataInfoWrapper item = Marshal.PtrToStructure<SBackupDataInfoWrapper>(data);

            string convertDate = "";
            DateTime.TryParse(item.BackupData.Date, out DateTime dateResult);
            convertDate = item.BackupData.Date;
            ret.ItemData = new()
            {
                Path = item.BackupData.Path,
                Name = item.BackupData.Name,
                Date = convertDate,
                DataMode = item.BackupData.DataMode,
                UserInputName = item.BackupData.UserInputName,
                DataType = (BackupDataType)item.BackupData.DataType,
                IsApple = item.BackupData.DataType == 2,
                IsOldMode = item.BackupData.IsOldMode,
                IsRemoved = item.BackupData.IsRemoved,
                IsLoaded = false
            };
            ret.Status = item.Status;
            ret.ErrorMessage = item.ErrorMessage;

            return ret;
        }

        /// <summary>
        /// OutlookFolderInfo is both the native layout and the result type. Each element is copied
        /// into a fresh instance with its item count, folder name and folder path.
        /// </summary>
        public static ObservableCollection<OutlookFolderInfo>
                MarshalToSyncFolderInfo(IntPtr data, int count)
        {
            ObservableCollection<OutlookFolderInfo> ret = new();

            int structSize = Marshal.SizeOf<OutlookFolderInfo>();

            for (int i = 0; i < count; i++)
            {
                var ptr = IntPtr.Add(data, i * structSize);

                OutlookFolderInfo item = Marshal.PtrToStructure<OutlookFolderInfo>(ptr);

                ret.Add(new OutlookFolderInfo
                {
                    numOfPIMsItem = item.numOfPIMsItem,                    
                    strFolderName = item.strFolderName,
                    strFolderPath = item.strFolderPath
                });
            }

            return ret;
        }

    }
}
