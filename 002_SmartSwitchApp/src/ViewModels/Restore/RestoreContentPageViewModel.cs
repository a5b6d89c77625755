/*
 * Drives the restore-selection page for one backup. LoadingData stores the chosen BackupDataItem
 * and builds the header text. A background task then either asks the BnR service to parse the
 * backup, whose results arrive in OnFillBackupCategoryDataEvent, or reuses data already parsed
 * through FillData. Both paths run on the UI thread, assign BackupCategoryItems (whose setter
 * rewrites each item's description) and reset or re-derive the selection. Later selection changes
 * come from RestoreItemSelectionEvent and SelectAll. Each of these ends in
 * UpdateAllSelectedFilesTextboxState, which recomputes totals, publishes whether a restore is
 * possible and runs CalculateMemory to fit the selection into internal and SD card storage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.DataTypes.Collections;
using static SmartSwitchApp.DataTypes.Collections.Dictionaries;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSwitchApp.ViewModels.Restore;

public class RestoreContentPageViewModel : ScopedViewModel
{
    private readonly IBnRService _bnrService;
    private readonly IUIThreadService _uiThreadService;
    private readonly INavigationService _navigationService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IDeviceManager _deviceManager;
    /// <summary>
    /// Token returned by Subscribe, kept so Uninitialize can dispose it and stop
    /// OnItemSelectionChanged from being called.
    /// </summary>
    private Events<RestoreItemSelectionEvent> _subscribeOfItemSelection;
    private bool _isLoadingData = false;
    private string? _title;
    private string? _description;
    private string _encryptedWarning;
    private string _fullMemoryWarning;
    /// <summary>
    /// Backs NotSupportedNotice and holds only the markers this class assigns: "None",
    /// "NotSupportEncryptData" or "AppleDataNoItem".
    /// </summary>
    private string _noticeType;
    private string? _selectedText;
    private double _size = 0;
    private bool _bSelectAll = false;
    private string? _estimatedFreeSpace;
    /// <summary>
    /// Shared state for almost every method here; LoadingData sets it, and the setter of
    /// BackupCategoryItems, the size and selection helpers and CalculateMemory all dereference it,
    /// so it must be set before any of them run.
    /// </summary>
    private BackupDataItem? _backupDataItem;
    private ObservableCollection<BackupCategoryItem>? _backupCategoryItems = null;
    private DeviceMemoryInfo _deviceMemoryInfo;
    private string? _strInternalAvailable;
    private string? _strInternalLackMemory;
    private bool _bInternalExceed = false;
    private string? _strExternalAvailable;
    private string? _strExternalLackMemory;
    private bool _bExternalExceed = false;
    private bool _isSDCardVisible = false;
    /// <summary>
    /// These four hold fractions of the total (0.6 for 60%), not percentages, as produced by
    /// GetUpdateMemoryInfo.
    /// </summary>
    private double _perUsedInternal = 0;
    private double _perEstimateInternal = 0;
    private double _perUsedExternal = 0;
    private double _perEstimateExternal = 0;
    private bool _isApple = false;

    public RestoreContentPageViewModel(
        IBnRService bnrService,
        IUIThreadService uiThreadService,
        INavigationService navigationService,
        IEventAggregator eventAggregator,
        IDeviceManager deviceManager)
    {
        _bnrService = bnrService;
        _uiThreadService = uiThreadService;
        _navigationService = navigationService;
        _eventAggregator = eventAggregator;
        _deviceManager = deviceManager;

        // Initialize reads _eventAggregator and _bnrService, so every service field is assigned
        // before this call.
        InitializeBase();
    }

    protected override void Initialize()
    {
        // Selection changes made on the category detail pages reach this page through this
        // subscription.
        _subscribeOfItemSelection = _eventAggregator
                .Subscribe<RestoreItemSelectionEvent>(OnItemSelectionChanged);

        AddEventHandlers();
    }

    protected override void Uninitialize()
    {
        // Assumes Initialize ran first, because it disposes the token Initialize stored; the
        // service handler is removed as well, so a disposed page no longer receives parse results.
        _subscribeOfItemSelection.Dispose();

        RemoveEventHandlers();
    }


    private void AddEventHandlers()
    {
        // Must be paired with RemoveEventHandlers; otherwise the service keeps a reference to this
        // view model and keeps updating it.
        _bnrService.OnFillBackupCategoryDataEvent += OnFillBackupCategoryDataEvent;
    }

    private void RemoveEventHandlers()
    {
        _bnrService.OnFillBackupCategoryDataEvent -= OnFillBackupCategoryDataEvent;
    }



    public void NavigateToPage(BnRCategory backupCategoriesTypes)
    {
        // The return value is ignored: when the category has no entry, page keeps its default
        // value and navigation is still attempted with it, together with the current backup item.
        RestoreCategoriesTypesToPageTypeDictionary.TryGetValue(backupCategoriesTypes, out var page);
        _navigationService.NavigateToType(page, _backupDataItem);
    }

    public bool IsLoadingData
    {
        get => _isLoadingData;
        set
        {
            SetProperty(ref _isLoadingData, value);
            // Publishes on every assignment, even when SetProperty finds the value unchanged, so
            // listeners see each true/false transition that LoadingData and the fill paths
            // produce.
            _eventAggregator.Publish(new BackupDataLoadingEvent { IsLoading = _isLoadingData});
        }
    }

    public string? Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public string? Description
    {
        get => _description;
        set => SetProperty(ref _description, value);
    }

    public string EncryptedWarning
    {
        get => _encryptedWarning;
        set => SetProperty(ref _encryptedWarning, value);
    }
    
    public string FullMemoryWarning
    {
        get => _fullMemoryWarning;
        set => SetProperty(ref _fullMemoryWarning, value);
    }

    /// <summary>
    /// Backed by _noticeType; "None" means the data loaded, and the other two markers are set by
    /// LoadingData when parsing fails.
    /// </summary>
    public string NotSupportedNotice
    {
        get => _noticeType;
        set => SetProperty(ref _noticeType, value);
    }


    /// <summary>
    /// Holds text formatted from MSG_Selected, not a number; UpdateAllSelectedFilesTextboxState
    /// produces it.
    /// </summary>
    public string? SelectedItemsCount
    {
        get => _selectedText;
        set => SetProperty(ref _selectedText, value);
    }

    /// <summary>
    /// Sum in bytes of SizeOfCategoryItems over the selected categories, kept as double for binding
    /// and formatting.
    /// </summary>
    public double SelectedSize
    {
        get => _size;
        set => SetProperty(ref _size, value);
    }

    public bool IsSelectAllChecked
    {
        get => _bSelectAll;
        set => SetProperty(ref _bSelectAll, value);
    }

    /// <summary>
    /// Despite the name, holds the selected size in readable form, formatted through
    /// MNU_EstimatedSize2.
    /// </summary>
    public string? EstimatedFreeSpace
    {
        get => _estimatedFreeSpace;
        set => SetProperty(ref _estimatedFreeSpace, value);
    }

    /// <summary>
    /// Entry point when a backup is opened. The header is built synchronously; the slow parse runs
    /// on a pool thread, and every UI change it causes is posted back through _uiThreadService.
    /// </summary>
    public void LoadingData(BackupDataItem backupInfo, bool bReloadDeviceMemory)
    {
        // Encrypted backups use a different date resource key and also show the encryption
        // warning; other backups clear any warning left from a previously opened backup.
        var dateType = "MNU_DateOfBackup5";
        if (backupInfo.DataMode == "Encrypted")
        {
            dateType = "MNU_DateOfBackup6";
            EncryptedWarning = "MSG_DataEncryptWarning".GetLocalized();
        }
        else
        {
            EncryptedWarning = string.Empty;
        }

        _backupDataItem = backupInfo;
        Title = backupInfo.Name;

        // The description joins three localized fragments with single spaces: the restore-from
        // text with the name, the date line and a closing sentence.
        Description = string.Format("MSG_RestoreFromData1".GetLocalized(), backupInfo.Name);
        Description += " " + string.Format(dateType.GetLocalized(), backupInfo.Date);
        Description += " " + "MSG_RestoreFromData3".GetLocalized();

        // Set before the task starts, so the page shows loading until FillData,
        // OnFillBackupCategoryDataEvent or the failure branch clears it.
        IsLoadingData = true;

        Task.Run(() =>
        {
            // Memory info is read on the background thread, because GetDeviceMemoryInfo may be
            // slow; callers pass false to reuse the last reading.
            if (bReloadDeviceMemory) { DeviceMemoryInfo = _deviceManager.GetDeviceMemoryInfo(); }

            // Apple backups in old mode are parsed again even when already loaded; for example,
            // IsLoaded = true with IsApple and IsOldMode both true still takes the parse branch.
            var bReload = _backupDataItem.IsApple && _backupDataItem.IsOldMode;

            // Non-short-circuit OR over two bools; it gives the same result as || here.
            if (!_backupDataItem.IsLoaded | bReload)
            {
                var notice = "None";
                // On success the task ends without filling the page; the view is populated when
                // OnFillBackupCategoryDataEvent handles the service's fill event.
                var emFillBackupDataStatus = (FillBackupDataStatus)_bnrService.FillBackupCategoryData(_backupDataItem.Path!);
                if (emFillBackupDataStatus == FillBackupDataStatus.NotSupportEncryptData)
                    notice = "NotSupportEncryptData";
                if (emFillBackupDataStatus == FillBackupDataStatus.ErrorAppleNoData)
                    notice = "AppleDataNoItem";

                // Any status other than Successfully, including ones not mapped above, stops
                // loading and sets a notice; unmapped statuses leave the notice at "None".
                if (emFillBackupDataStatus != FillBackupDataStatus.Successfully)
                {
                    _uiThreadService.UpdateUIThreadAsync(() =>
                    {
                        IsLoadingData = false;
                        NotSupportedNotice = notice;
                    });
                    return;
                }
            }
            else
            {
                // Already-parsed data is shown again without calling the service.
                FillData();
            }
        }
        );
    }



    /// <summary>
    /// Redisplays a backup parsed earlier, either restoring the first-load state when IsResetState
    /// is set or keeping the user's previous selection.
    /// </summary>
    private void FillData()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Goes through the property setter, so category descriptions and HasDetailPage are
            // refreshed before the list is bound.
            BackupCategoryItems = _backupDataItem.BackupCategoryItems;
            IsApple = _backupDataItem.IsApple;

            // A reset returns every category to the counts and sizes captured at first load
            // (BackupResetState) and selects everything again; the flag is cleared so the next
            // visit keeps the selection.
            if (_backupDataItem.IsResetState)
            {
                _backupDataItem.IsResetState = false;
                foreach (var categoryItem in _backupDataItem.BackupCategoryItems)
                {
                    // These snapshots are taken in OnFillBackupCategoryDataEvent after the
                    // multimedia totals are corrected, so a reset shows the folder-analysed
                    // numbers.
                    categoryItem.CountOfCategoryItems = categoryItem.BackupResetState.CountAllFirst;
                    categoryItem.SizeOfCategoryItems = categoryItem.BackupResetState.SizeAllFirst;
                    // Messages also go back to the All period, because the period choice changes
                    // both the count and the description text.
                    if (categoryItem.Category == BnRCategory.Messages_Category)
                        categoryItem.MessPeriodType = (int)MessagePeriodType.All; // 멤버 초기화
                }
                // SelectAll also pushes the selection down into contacts, apps, wearables,
                // settings and multimedia, then recomputes totals and memory.
                IsSelectAllChecked = true;
                SelectAll(IsSelectAllChecked);
            }
            else
            {
                // Without a reset, only the totals and the select-all checkbox are re-derived from
                // the selection already stored on the items.
                UpdateAllSelectedFilesTextboxState();
                IsSelectAllChecked = IsSelectAll();
            }
            IsLoadingData = false;
            NotSupportedNotice = "None"; 
        });
    }


 
    /// <summary>
    /// Message, Music, Voice, Video 은 폴더 분석에 짧은시간이 소요됨
    /// </summary>
    /// <param name="obj">BackupDataItem</param>
    public void OnFillBackupCategoryDataEvent(object obj)
    {
        // Runs on the UI thread because it replaces bound collections. Each category's counts are
        // first corrected and snapshotted, then the parsed data is moved onto _backupDataItem, and
        // finally the whole list is selected.
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Any other payload leaves the page with an empty list, though the select-all and
            // loading reset below still run.
            if (obj is BackupDataItem backupData)
            {
                //추가항목 계산 적용
                foreach (var bcItem in backupData.BackupCategoryItems)
                {
                    // The reset snapshot is created on first use so the assignments below, and
                    // later resets in FillData, always have somewhere to store the values.
                    if (null == bcItem.BackupResetState)
                        bcItem.BackupResetState = new BackupDataResetState();

                    //Multimedia 항목은 실제 항목카운트, 사이즈 계산 (폴더분석)
                    if (UpdateMultimediaRealCount(backupData, bcItem.Category, out var addCount, out var addSize))
                    {
                        // For image, audio, video and document categories with parsed folders, the
                        // visible-folder file totals replace the service's summary values.
                        bcItem.CountOfCategoryItems = addCount;
                        bcItem.SizeOfCategoryItems = addSize;
                    }
                    // The snapshot holds the values after this correction, and FillData restores
                    // them when IsResetState is set.
                    bcItem.BackupResetState.CountAllFirst = bcItem.CountOfCategoryItems;
                    bcItem.BackupResetState.SizeAllFirst = bcItem.SizeOfCategoryItems;
                }

                //업데이터된 데이터 이관
                _backupDataItem.BackupCategoryItems = backupData.BackupCategoryItems;
                // The parsed fields are copied onto the existing _backupDataItem instead of
                // replacing it, so the object that NavigateToPage passes to detail pages stays the
                // same one.
                _backupDataItem.ListBnRSupportedItems = backupData.ListBnRSupportedItems;
                _backupDataItem.ContactItems = backupData.ContactItems;
                _backupDataItem.MessagePeriods = backupData.MessagePeriods;
                _backupDataItem.Applications = backupData.Applications;
                _backupDataItem.Wearables = backupData.Wearables;
                _backupDataItem.Settings = backupData.Settings;
                _backupDataItem.Multimedia = backupData.Multimedia;
                // Marks the item as parsed so the next LoadingData goes through FillData, except
                // for Apple old-mode backups.
                _backupDataItem.IsLoaded = true;
                _backupDataItem.IsResetState = false;

                //미디어 pages 표시부 설정
                foreach (var category in _backupDataItem.Multimedia.OrEmptyIfNull())
                {
                    // Only folders whose Name is still one of these four resource keys are
                    // matched; after renaming they no longer match, so a folder is not localized
                    // twice.
                    foreach (var folder in category.Value.Folders
                        .Where(wh =>
                            wh.Name == "MNU_InternalStorage" ||
                            wh.Name == "MNU_SDCard" ||
                            wh.Name == "MU_DownloadFolder1" ||
                            wh.Name == "MNU_Certificate")
                        .OrEmptyIfNull())
                    {
                        var oldName = folder.Name;
                        // The folder is renamed in place, and oldName keeps the key for the
                        // download check below.
                        folder.Name = oldName.GetLocalized();

                        if (oldName == "MU_DownloadFolder1")
                        {
                            // For the download folder, the first file also takes the localized
                            // folder name, if the folder has any files.
                            if (folder.Files?.Count > 0)
                                folder.Files.FirstOrDefault().Name = oldName.GetLocalized();
                        }
                    }
                }


                // Assigned again after the data transfer so the setter builds descriptions from
                // the corrected counts and sizes.
                BackupCategoryItems = _backupDataItem.BackupCategoryItems;

                foreach (var category in BackupCategoryItems)
                {
                    // 상위 카테고리 백업데이터(Apple/Android)의 레이블로 표시됨 (Apple user는 Apple Content, Android user는 Android Content 표시됨.)
                    category.CategoryType.Category = category.Category;
                    // Each item's CategoryType receives its category and the Apple flag, which the
                    // label described in the comment above uses.
                    category.CategoryType.IsApple = _backupDataItem.IsApple;
                }
                // Index-from-end syntax; only the final item is flagged, and an empty list is
                // skipped by the count check.
                if (BackupCategoryItems?.Count > 0)
                    BackupCategoryItems[^1].IsLastItem = true;

                IsApple = _backupDataItem.IsApple;
            }
            else
            {
                // The setter's loop does nothing on an empty collection, so it does not touch
                // _backupDataItem here.
                BackupCategoryItems = new();
            }

            // New parse results always start fully selected, whatever was selected before.
            IsSelectAllChecked = true;
            SelectAll(IsSelectAllChecked);

            IsLoadingData = false;
            NotSupportedNotice = "None";
        });
    }

    /// <summary>
    /// Computes the real count and byte total of a multimedia category from its parsed folders. It
    /// returns false, with zeros in the outputs, when the category is out of range, was not parsed,
    /// or the totals are empty.
    /// </summary>
    private bool UpdateMultimediaRealCount(BackupDataItem backupData, BnRCategory category, out int count, out ulong size)
    {
        count = 0;
        size = 0;
        
        // Relies on Images_Category..DocFiles_Category being a contiguous enum range. Categories
        // outside it, or with no parsed multimedia, keep their summary values.
        if (category < BnRCategory.Images_Category ||
            category > BnRCategory.DocFiles_Category ||
            !backupData.Multimedia.ContainsKey(category))
            return false;


        // Hidden folders are left out, so the total matches what the folder pages show.
        var multimediaFolders = backupData.Multimedia[category].Folders?.Where(wh => !wh.IsHidden);

        // A null Folders gives 0 through the null-conditional and ?? fallbacks.
        count = multimediaFolders?.Sum(s => s.Files.Count) ?? 0;
        // The summed file sizes are cast to ulong to fit SizeOfCategoryItems.
        size = (ulong)(multimediaFolders?.Sum(s => s.Files.Sum(s2 => s2.FileSize)) ?? 0);

        // Both conditions are needed; for example, three zero-byte files give count 3 but size 0,
        // so the summary values are kept.
        return count > 0 && size != 0;
    }

    /// <summary>
    /// The setter rewrites each item's HasDetailPage and CategoryDescription before SetProperty, so
    /// bindings see finished text when the change is raised. It dereferences _backupDataItem for
    /// every item, so any non-empty assignment needs LoadingData to have run.
    /// </summary>
    public ObservableCollection<BackupCategoryItem>? BackupCategoryItems
    {
        get => _backupCategoryItems;
        set
        {
            foreach (var item in value.OrEmptyIfNull())
            {
                // Apple backups have no detail page for multimedia or device-settings categories.
                if (_backupDataItem.IsApple)
                {
                    //Apple 일경우 Multimedia, Device Settings 상세설정 화면 없음
                    if (IsMutilmedia(item.Category) || item.Category == BnRCategory.Settings_Category)
                        item.HasDetailPage = false;
                }

                // Supported categories in BackupCategoriesShowCountSize get the count/size text,
                // and other supported categories keep their current description.
                if (item.IsSupported)
                {
                    // 상위 카테고리까지만 체크
                    if (ConstValues.BackupCategoriesShowCountSize.Any(c => c == item.Category))
                    {
                        UpdateCategoryItemDecription(item);
                    }
                }
                else
                {
                    // 항목 카운트 필드값에(strCategoryName을) 조건에 맞지 않는 항목의 Description 메시지 표시
                    if (item.CategoryDescription != "")
                    {
                        // An unsupported item's non-empty description is treated as a resource
                        // key; when the lookup returns empty text, the key stays as the
                        // description.
                        var strResText = item.CategoryDescription.GetLocalized();
                        if (strResText != "")
                            item.CategoryDescription = strResText;
                    }
                    else
                    {
                        // Unsupported items with no description get the generic cannot-restore
                        // notice.
                        item.CategoryDescription = "MSG_CanNotRestoreItemNotice".GetLocalized();
                    }
                }
            }

            SetProperty(ref _backupCategoryItems, value);
        }
    }

    /// <summary>
    /// Builds the right-hand summary text of a category from its current count, size and message
    /// period. Categories not in BackupCategoriesShowCountSize have their description cleared to an
    /// empty string.
    /// </summary>
    public void UpdateCategoryItemDecription(BackupCategoryItem categoryItem)
    {
        string strCategoryName = string.Empty;
        if (ConstValues.BackupCategoriesShowCountSize.Any(c => c == categoryItem.Category))
        {
            // 0 / 0, 0.00KB 형식으로 지정 (ex: 506 / 11.36 MB)
            if (categoryItem.Category == BnRCategory.Messages_Category)
            {
                //2022-07-30 메시지의 경우 iOS 일 경우 카운트 되지 않아야 함
                if (_backupDataItem.ListBnRSupportedItems.Any(wh => wh == 10))
                {
                    // When ListBnRSupportedItems contains 10, the messages line shows only the
                    // size.
                    strCategoryName = SizeInBytesToHumanReadableConverter.Convert(categoryItem.SizeOfCategoryItems);
                }
                else if (_backupDataItem.DataType == BackupDataType.DATA_TYPE_APPLE && categoryItem.CountOfCategoryItems > 0)
                {
                    // Apple messages with a count show "<count text> / <size>", the same shape as
                    // other categories; with count 0 they fall through to the period text.
                    strCategoryName = $"{string.Format("MNU_Count_Items".GetLocalized(), categoryItem.CountOfCategoryItems)} / {SizeInBytesToHumanReadableConverter.Convert(categoryItem.SizeOfCategoryItems)}";
                }
                else
                {
                    // Otherwise the text is the selected period label, plus the message count when
                    // it is above 0.
                    strCategoryName = ConvertMessPeriodSelectedToString(categoryItem.MessPeriodType, categoryItem.CountOfCategoryItems);
                }
            }
            else
            {
                // Count 0 shows the Empty label even when the size is non-zero.
                if (categoryItem.CountOfCategoryItems > 0)
                {
                    strCategoryName = $"{string.Format("MNU_Count_Items".GetLocalized(), categoryItem.CountOfCategoryItems)} / {SizeInBytesToHumanReadableConverter.Convert(categoryItem.SizeOfCategoryItems)}";
                }
                else
                {
                    strCategoryName = "MNU_Empty".GetLocalized();
                }
            }
        }

        // Assigned in every case, so a category outside the list loses any earlier description.
        categoryItem.CategoryDescription = strCategoryName;
    }

    /// <summary>
    /// Recomputes a category's count and size from what is selected in its detail data. Categories
    /// without a recount rule (messages, settings, Android contacts) return early and keep their
    /// values.
    /// </summary>
    public void UpdateCategoryItemSize(BackupCategoryItem categoryItem)
    {
        var category = categoryItem.Category;

        int countOfCategory = 0;
        ulong sizeOfCategory = 0;

        switch (category)
        {
            case BnRCategory.CallContacts_Category:
                // Only Apple contact accounts are recounted, using supported and selected
                // accounts.
                if (_backupDataItem.IsApple)
                {
                    foreach (var contactAccount in _backupDataItem.ContactItems.OrEmptyIfNull())
                    {
                        if (contactAccount.IsSupported == true && contactAccount.Selected)
                        {
                            countOfCategory += contactAccount.Count;
                            sizeOfCategory += contactAccount.Size;
                        }
                    }
                }
                else
                {
                    // Returns instead of breaking, so Android contacts keep their stored totals
                    // instead of being zeroed.
                    return;
                }
                break;
            case BnRCategory.Apps_Category:
                // Apps count one per enabled, selected application.
                UpdateCategoryItemSize_Apps(out countOfCategory, out sizeOfCategory);
                break;
            case BnRCategory.GalaxyWearable_Category:
                UpdateCategoryItemSize_GalaxyWearable(out countOfCategory, out sizeOfCategory);
                break;
            case BnRCategory.Images_Category:
            case BnRCategory.Audio_Category:
            case BnRCategory.Videos_Category:
            case BnRCategory.DocFiles_Category:
                // These four cases are the same contiguous range tested in
                // UpdateMultimediaRealCount and IsMutilmedia.
                UpdateCategoryItemSize_MultimediaFiles(categoryItem, category, out countOfCategory, out sizeOfCategory);
                break;
            default:
                // Returning here, instead of falling through, keeps existing values for categories
                // with no rule.
                return;
        }

        // Both values are written only after a rule ran, so the output variables are always
        // assigned here.
        categoryItem.SizeOfCategoryItems = sizeOfCategory;
        categoryItem.CountOfCategoryItems = countOfCategory;
    }

    private void UpdateCategoryItemSize_Apps(out int countOfCategory, out ulong sizeOfCategory)
    {
        countOfCategory = 0;
        sizeOfCategory = 0;
        foreach (var app in _backupDataItem.Applications.OrEmptyIfNull())
        {
            // Disabled apps never count, even if Selected is set, matching
            // UpdateCategorySelection, which never changes disabled apps.
            if (app.Enable && app.Selected)
            {
                countOfCategory += 1;
                sizeOfCategory += app.Size;
            }
        }
    }

    /// <summary>
    /// Walks every wearable list in the dictionary and counts each selected entry once, adding its
    /// size.
    /// </summary>
    private void UpdateCategoryItemSize_GalaxyWearable(out int countOfCategory, out ulong sizeOfCategory)
    {
        countOfCategory = 0;
        sizeOfCategory = 0;
        foreach (var item in _backupDataItem.Wearables.OrEmptyIfNull())
        {
            foreach (var wear in item.Value.OrEmptyIfNull())
            {
                if (wear.Selected)
                {
                    countOfCategory += 1;
                    sizeOfCategory += wear.Size;
                }
            }
        }
    }

    private void UpdateCategoryItemSize_MultimediaFiles(BackupCategoryItem categoryItem, BnRCategory category, out int countOfCategory, out ulong sizeOfCategory)
    {
        countOfCategory = 0;
        sizeOfCategory = 0;
        // Only Android backups with parsed folders are recounted from file selection. Apple
        // backups and unparsed categories return the item's own values, so the later assignment in
        // UpdateCategoryItemSize changes nothing.
        if (!_backupDataItem.IsApple && _backupDataItem.Multimedia.TryGetValue(category, out var multimedia))
        {
            foreach (var item in multimedia.Folders.OrEmptyIfNull())
            {
                countOfCategory += item.Files.ToList().Where(x => x.Selected).Count();
                sizeOfCategory += (ulong)item.Files.ToList().Where(x => x.Selected).Sum(x => x.FileSize);
            }
        }
        else
        {
            // Passing the current values back is what lets the caller's assignment leave the item
            // unchanged.
            countOfCategory = categoryItem.CountOfCategoryItems;
            sizeOfCategory = categoryItem.SizeOfCategoryItems;
        }
    }

    /// <summary>
    /// Applies one selection state to every supported category and its detail data, then recomputes
    /// totals and memory once at the end.
    /// </summary>
    public void SelectAll(bool isSelectAll)
    {
        foreach (var item in BackupCategoryItems.OrEmptyIfNull())
        {
            // Unsupported categories are skipped, matching IsSelectAll, which also ignores them.
            if (item.IsSupported)
            {
                item.Selected = isSelectAll;
                // The detail data is updated first, because UpdateCategoryItemSize reads the
                // per-file and per-app Selected flags this call sets.
                UpdateCategorySelection(item.Category, item.Selected);
                // Sizes and descriptions are refreshed only when selecting; deselecting leaves
                // them unchanged, and the totals then leave out the item because it is no longer
                // selected.
                if (item.Selected)
                {
                    UpdateCategoryItemSize(item);
                    UpdateCategoryItemDecription(item);
                }
            }
        }
        // Done once after the loop, so the memory calculation and the availability event run once
        // rather than per category.
        UpdateAllSelectedFilesTextboxState();
    }

    /// <summary>
    /// True when no supported item is unselected; an empty or null list also gives true, and
    /// unsupported items never affect the result.
    /// </summary>
    public bool IsSelectAll()
    {
        if (BackupCategoryItems.OrEmptyIfNull().Any(item => item.IsSupported && !item.Selected))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Copies a category's checkbox state into its detail data so detail pages and size recounts
    /// agree with it.
    /// </summary>
    public void UpdateCategorySelection(BnRCategory category, bool bSelected)
    {
        switch (category)
        {
            case BnRCategory.CallContacts_Category:
                // Android contacts have no per-account selection to update here.
                if (!_backupDataItem.IsApple)
                {
                    break;
                }

                foreach (var contactAccount in _backupDataItem.ContactItems.OrEmptyIfNull())
                {
                    if (contactAccount.IsSupported is true)
                    {
                        contactAccount.Selected = bSelected;
                    }
                }
                break;
            case BnRCategory.Messages_Category:
                foreach (var message in _backupDataItem.MessagePeriods.OrEmptyIfNull())
                {
                    // bSelected is not used for messages: whatever the value, only the All period
                    // ends up selected.
                    message.Selected = message.PeriodType == MessagePeriodType.All;
                }
                break;
            case BnRCategory.Apps_Category:
                foreach (var app in _backupDataItem.Applications.OrEmptyIfNull())
                {
                    // Only enabled apps change state.
                    if (app.Enable)
                    {
                        app.Selected = bSelected;
                    }
                }
                break;
            case BnRCategory.GalaxyWearable_Category:
                UpdateCategorySelection_GalaxyWearable(bSelected);
                break;
            case BnRCategory.Settings_Category:
                UpdateCategorySelection_Settings(bSelected);
                break;
            case BnRCategory.Images_Category:
            case BnRCategory.Audio_Category:
            case BnRCategory.Videos_Category:
            case BnRCategory.DocFiles_Category:
                // Apple backups are skipped inside, since their multimedia has no per-file detail
                // page.
                UpdateCategorySelection_MultimediaFiles(category, bSelected);
                break;
            default:
                break;
        }
    }

    private void UpdateCategorySelection_GalaxyWearable(bool bSelected)
    {
        foreach (var item in _backupDataItem.Wearables.OrEmptyIfNull())
        {
            foreach (var wear in item.Value.OrEmptyIfNull())
            {
                wear.Selected = bSelected;
            }
        }
    }

    private void UpdateCategorySelection_Settings(bool bSelected)
    {
        foreach (var item in _backupDataItem.Settings.OrEmptyIfNull())
        {
            foreach (var st in item.Value.OrEmptyIfNull())
            {
                if (st.IsSupported)
                {
                    st.Selected = bSelected;
                }
            }
        }
    }

    private void UpdateCategorySelection_MultimediaFiles(BnRCategory category, bool bSelected)
    {
        if (!_backupDataItem.IsApple && _backupDataItem.Multimedia.TryGetValue(category, out var multimedia))
        {
            foreach (var folder in multimedia.Folders.OrEmptyIfNull())
            {
                // Folder and file flags are set together, then the folder's selected-file tally is
                // refreshed so folder pages show the new quantities.
                folder.Selected = bSelected;
                folder.Files.ToList().ForEach(delegate (MultimediaFile file)
                {
                    file.Selected = bSelected;
                });
                folder.RefreshQuantityFilesSelected();
            }

            // OriginalSelected records the category-level state on the multimedia entry itself.
            multimedia.OriginalSelected = bSelected;
        }
    }

    /// <summary>
    /// Estimates where the selected data will go and whether it fits. The results feed the storage
    /// bars and texts; when either storage overflows, a warning is set and a restore-unavailable
    /// event is published.
    /// </summary>
    public void CalculateMemory()
    {
        ulong ullInternalToTal = 0;
        ulong ullExternalTotal = 0;
        ulong ullInternalFreeSize = 0;
        ulong ullExternalFreeSize = 0;

        ullInternalToTal = DeviceMemoryInfo.MemoryInternalToTal;
        ullExternalTotal = DeviceMemoryInfo.MemoryExternalTotal;
        ullInternalFreeSize = DeviceMemoryInfo.InternalFreeSize;
        ullExternalFreeSize = DeviceMemoryInfo.ExternalFreeSize;

        // A zero external total means no SD card, which hides the card UI and also skips the
        // external results further down.
        IsSDCardVisible = ullExternalTotal != 0;

        bool bInternalExceed = false;
        bool bExternalExceed = false;
        ulong ulEstimateSize_Internal = 0;
        ulong ulEstimateSize_External = 0;
        ulong ullTotalSize = 0;
        ulong ullMultimediaInternal = 0;
        // Fills the per-storage estimates, the grand total and the internal share of multimedia
        // categories that CalculateStorageMemory may move.
        CalculateBackupCategoryItemsSize(ref ulEstimateSize_Internal, ref ulEstimateSize_External, ref ullTotalSize, ref ullMultimediaInternal);

        // For Apple backups the whole total is placed in one storage: internal when it fits,
        // otherwise external when it is strictly under the external free space, otherwise internal
        // flagged as exceeded.
        if (_backupDataItem.IsApple)
        {
            //애플일경우 백업되는 항목은 모두 내부저장소만 사용(애플사양)
            ulEstimateSize_Internal = ulEstimateSize_External = 0;
            if (ullTotalSize <= ullInternalFreeSize)
                ulEstimateSize_Internal = ullTotalSize;
            else if (ullTotalSize < ullExternalFreeSize)
                ulEstimateSize_External = ullTotalSize;
            else
            {
                // For example, total 30 with 20 free internal and 10 free external is placed
                // internally and reported as 10 short.
                bInternalExceed = true;
                ulEstimateSize_Internal = ullTotalSize;
            }
        }
        else
        {
            // With an SD card, CalculateStorageMemory may shift data between the two storages.
            // Without one, everything goes internal.
            if (IsSDCardVisible)
            {
                CalculateStorageMemory(ullInternalFreeSize, ullExternalFreeSize, ref ulEstimateSize_Internal,
                    ref ulEstimateSize_External, ullTotalSize, ullMultimediaInternal, out bInternalExceed,
                    out bExternalExceed);
            }
            else
            {
                ulEstimateSize_Internal = ullTotalSize;
                bInternalExceed = ulEstimateSize_Internal > ullInternalFreeSize;
            }
        }

        // Internal results are always refreshed; external results only when a card exists, so with
        // no card the external properties keep their previous values.
        var internalResult = GetUpdateMemoryInfo(ullInternalToTal, ullInternalFreeSize, ulEstimateSize_Internal, bInternalExceed);
        // (결과)
        PerUsedInternal = internalResult.Used;
        PerEstimateInternal = internalResult.Estimate;
        InternalAvailable = internalResult.Available;
        InternalLackMemory = internalResult.LackMemory;
        IsInternalExceed = bInternalExceed;

        if (ullExternalTotal > 0)
        {
            var externalResult = GetUpdateMemoryInfo(ullExternalTotal, ullExternalFreeSize, ulEstimateSize_External, bExternalExceed);
            PerUsedExternal = externalResult.Used;
            PerEstimateExternal = externalResult.Estimate;
            ExternalAvailable = externalResult.Available;
            ExternalLackMemory = externalResult.LackMemory;
            IsExternalExceed = bExternalExceed;
        }

        // The warning is cleared first so it disappears once the selection fits again.
        FullMemoryWarning = string.Empty;
        if (bInternalExceed | bExternalExceed)
        {
            FullMemoryWarning = "MSG_VideoExceptionCase".GetLocalized();
            // This is published after UpdateAllSelectedFilesTextboxState has already published
            // availability from the item count, so an overflow overrides it with false.
            _eventAggregator.Publish(new RestoreAvailableEvent { IsAvailable = false });
        }
    }

    /// <summary>
    /// Sums the selected count-and-size categories only. Each item's SizeOfExternal goes to the
    /// external estimate and the rest to internal, so the total always equals internal plus
    /// external.
    /// </summary>
    private void CalculateBackupCategoryItemsSize(ref ulong ullInternalEstimateSize, ref ulong ullExternalEstimateSize, ref ulong ullTotalSize, ref ulong ullInternalMultiSize)
    {
        // This loop does not use OrEmptyIfNull, so BackupCategoryItems must not be null when
        // CalculateMemory runs.
        foreach (var item in BackupCategoryItems)
        {
            if (item.Selected == false)
            {
                continue;
            }

            //Music, Document, Voice
            bool bIsShowToSize = ConstValues.BackupCategoriesShowCountSize.Any(c => c == item.Category);
            if (bIsShowToSize)
            {
                // For example, a 10 GB item with 4 GB on external adds 6 to internal, 4 to
                // external and 10 to the total, and 6 to the multimedia share if it is an image,
                // audio, video or document category.
                var itemSize = item.SizeOfCategoryItems - item.SizeOfExternal;
                ullInternalEstimateSize += itemSize;
                ullExternalEstimateSize += item.SizeOfExternal;
                ullTotalSize += item.SizeOfCategoryItems;

                //Storage에서 정상으로 표시되는 사용량 총합 계산, [bnr.SizeOfCategoryItems]는 실제 파일 사이즈 합산 저장되어짐.
                if (item.Category >= BnRCategory.Images_Category && item.Category <= BnRCategory.DocFiles_Category)
                    ullInternalMultiSize += itemSize;
            }
        }
    }

    /// <summary>
    /// Decides, from the estimates and free space, whether each storage overflows, and may move
    /// bytes between the two estimates, which are passed by ref.
    /// </summary>
    private void CalculateStorageMemory(ulong ullInternalFreeSize, ulong ullExternalFreeSize, ref ulong ullInternalEstimateSize,
        ref ulong ullExternalEstimateSize, ulong ullTotalSize, ulong ullInternalMultiSize, out bool bInternalExceed, out bool bExternalExceed)
    {
        //내부예상, 외부예상 사이즈가 모두 크면 내부 부족으로 출력
        if (ullInternalEstimateSize > ullInternalFreeSize && ullExternalEstimateSize > ullExternalFreeSize)
        {
            // Both over their free space: both are flagged and the estimates are left as they are.
            bInternalExceed = bExternalExceed = true;
            return;
        }
        else if (ullInternalEstimateSize < ullInternalFreeSize && ullExternalEstimateSize < ullExternalFreeSize)
        {
            // Both strictly under: nothing moves. Equal-to-free cases fall through to the later
            // branches.
            bInternalExceed = bExternalExceed = false;
            return;
        }
        else if (ullExternalEstimateSize > ullExternalFreeSize && ullTotalSize <= ullInternalFreeSize + ullExternalFreeSize)
        {
            // 백업데이터에 멀티미디어 요소가 존재하는경우 외부저장소에 전본만큼 공간이 부족해도 내부에 여유공간이 있는경우 내부로 요소를 이동시킴
            bInternalExceed = bExternalExceed = false;
            // The external overflow is moved internal and external is capped at its free space.
            // Because total = internal + external, the new internal equals total minus external
            // free, which the condition keeps within internal free. For example, free 20/5 and
            // estimates 10/8 become 13/5.
            ullInternalEstimateSize += (ullExternalEstimateSize - ullExternalFreeSize);
            ullExternalEstimateSize = ullExternalFreeSize;
            return;
        }
        else
        {
            // 무조건 멀티미디어(7/8/9/A카테고리) 항목의 크기는 내장에 들어가는것으로 계산되게 동작함
            ulong ullChangeToExternal = ullInternalMultiSize;
            // The internal multimedia share is taken out of internal, then as much as fits goes
            // back up to internal free, and the rest goes to external. For example, free 10/50,
            // internal 15 with multimedia 8: internal becomes 7, 3 moves back to make 10, and 5
            // goes external, so neither storage overflows.
            ullInternalEstimateSize -= ullInternalMultiSize;
            if (ullInternalEstimateSize < ullInternalFreeSize)
            {
                ulong ullMoveBack = Math.Min(ullInternalFreeSize - ullInternalEstimateSize, ullChangeToExternal);
                ullChangeToExternal -= ullMoveBack;
                ullInternalEstimateSize += ullMoveBack;
            }
            ullExternalEstimateSize += ullChangeToExternal;
            // Flags are recomputed from the final estimates, so reaching exactly the free size
            // counts as fitting.
            bInternalExceed = ullInternalEstimateSize > ullInternalFreeSize;
            bExternalExceed = ullExternalEstimateSize > ullExternalFreeSize;
            return;
        }
    }

    /// <summary>
    /// Turns one storage's sizes into bar fractions and one text. The Estimate value is cumulative
    /// (used plus estimate), so it can be drawn as a second bar over the used portion.
    /// </summary>
    private (double Used, double Estimate, string Available, string LackMemory) GetUpdateMemoryInfo(ulong ullTotalSize, ulong ullFreeSize, ulong ullEstimateSize, bool bMemoryExceed)
    {
        double dUsedPer = 0;
        double dEstimatePer = 0;

        // % 계산
        if (ullTotalSize > 0)
        {
            // Used is clamped to 0 when free exceeds total; a zero total leaves both fractions at
            // 0 instead of dividing by zero. For example, total 100 and free 40 give 0.6.
            dUsedPer = (ullTotalSize > ullFreeSize ? ullTotalSize - ullFreeSize : 0) / (double)ullTotalSize;
            // With total 100 and estimate 30, this is 0.3, so the returned Estimate is 0.9.
            dEstimatePer = ullEstimateSize / (double)ullTotalSize;
        }

        //메모리가 넘친경우 넘친 양 계산
        string strAvailable = string.Empty;
        string strLackMemory = string.Empty;
        if (bMemoryExceed)
        {
            // The shortfall text is produced only when the storage is flagged as exceeded, so
            // exactly one of the two strings is non-empty.
            ulong ullLackMemory = ullEstimateSize - ullFreeSize;
            strLackMemory = string.Format("MNU_Lack".GetLocalized(), SizeInBytesToHumanReadableConverter.Convert(ullLackMemory));
        }
        else
        {
            // Otherwise the remaining space after the restore is shown; with free 40 and estimate
            // 30 that is 10.
            ulong ullAvailableMemory = ullFreeSize - ullEstimateSize;
            strAvailable = string.Format("MNU_available".GetLocalized(), SizeInBytesToHumanReadableConverter.Convert(ullAvailableMemory));
        }

        return (dUsedPer, dUsedPer + dEstimatePer, strAvailable, strLackMemory);
    }

    /// <summary>
    /// Same contiguous enum range as UpdateMultimediaRealCount; used to hide Apple multimedia
    /// detail pages.
    /// </summary>
    private bool IsMutilmedia(BnRCategory category)
    {
        if (category >= BnRCategory.Images_Category && category <= BnRCategory.DocFiles_Category)
            return true;
        return false;
    }

    /// <summary>
    /// Recomputes the footer totals from the selected categories, publishes whether anything can be
    /// restored, then reruns the memory check. Every selection change in this class ends here.
    /// </summary>
    public void UpdateAllSelectedFilesTextboxState()
    {
        // The total covers selected items whether or not they are supported, since it filters on
        // Selected alone.
        SelectedSize = BackupCategoryItems.OrEmptyIfNull().Where(s => s.Selected).Sum(item => item.SizeOfCategoryItems);
        EstimatedFreeSpace = string.Format("MNU_EstimatedSize2".GetLocalized(), SizeInBytesToHumanReadableConverter.Convert(SelectedSize));
        var itemsCount = BackupCategoryItems.OrEmptyIfNull().Count(s => s.Selected);
        SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), itemsCount);
        // Selecting nothing unticks select-all, but this method never ticks it; callers set it
        // from IsSelectAll.
        if (itemsCount == 0)
        {
            IsSelectAllChecked = false;
        }

        // 복원할 항목이 하나도 없으면 복원 불가능
        _eventAggregator.Publish(new RestoreAvailableEvent { IsAvailable = itemsCount > 0 });


        // Memory runs last so its RestoreAvailableEvent, if any, follows the count-based one
        // above.
        CalculateMemory();
    }

    /// <summary>
    /// The setter is private; LoadingData assigns it from the background task when a reload is
    /// requested.
    /// </summary>
    public DeviceMemoryInfo DeviceMemoryInfo
    {
        get => _deviceMemoryInfo;
        private set => SetProperty(ref _deviceMemoryInfo, value);
    }

    public string InternalAvailable
    {
        get => _strInternalAvailable;
        set => SetProperty(ref _strInternalAvailable, value);
    }

    public string InternalLackMemory
    {
        get => _strInternalLackMemory;
        set => SetProperty(ref _strInternalLackMemory, value);
    }

    public bool IsInternalExceed
    {
        get => _bInternalExceed;
        set => SetProperty(ref _bInternalExceed, value);
    }

    public string ExternalAvailable
    {
        get => _strExternalAvailable;
        set => SetProperty(ref _strExternalAvailable, value);
    }

    public string ExternalLackMemory
    {
        get => _strExternalLackMemory;
        set => SetProperty(ref _strExternalLackMemory, value);
    }

    public bool IsExternalExceed
    {
        get => _bExternalExceed;
        set => SetProperty(ref _bExternalExceed, value);
    }

    public bool IsSDCardVisible
    {
        get => _isSDCardVisible;
        set => SetProperty(ref _isSDCardVisible, value);
    }

    public double PerUsedInternal
    {
        get => _perUsedInternal;
        set => SetProperty(ref _perUsedInternal, value);
    }

    public double PerEstimateInternal
    {
        get => _perEstimateInternal;
        set => SetProperty(ref _perEstimateInternal, value);
    }

    public double PerUsedExternal
    {
        get => _perUsedExternal;
        set => SetProperty(ref _perUsedExternal, value);
    }

    public double PerEstimateExternal
    {
        get => _perEstimateExternal;
        set => SetProperty(ref _perEstimateExternal, value);
    }

    public bool IsApple
    {
        get => _isApple;
        set => SetProperty(ref _isApple, value);
    }

    /// <summary>
    /// Applies a detail page's result to the matching category on the UI thread, then refreshes
    /// totals and the select-all box.
    /// </summary>
    private void OnItemSelectionChanged(RestoreItemSelectionEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // 설정 페이지의 아이템(디바이스설정, 검색엔진, 자동화 정보, 통화설정값)은 BackupDataItem의 SettingItems 항목에 별도 관리되기 때문에 UpdateAllSelectedFilesTextboxState() 메서드로 카운팅 항목을 업데이트 해줘야 한다.
            foreach (var item in _backupDataItem.BackupCategoryItems.OrEmptyIfNull())
            {
                // The event carries the category as an int, so the enum is cast for comparison;
                // when no item matches, nothing is recalculated.
                if ((int)item.Category == e.Category)
                {
                    // All four values are taken from the event as sent, replacing the page's own
                    // counts instead of recounting them.
                    item.Selected = e.IsSelected;
                    item.SizeOfCategoryItems = e.SizeOfCategory;
                    item.CountOfCategoryItems = e.CountOfCategory;
                    item.MessPeriodType = e.MessPeriodType;

                    UpdateAllSelectedFilesTextboxState();
                    IsSelectAllChecked = IsSelectAll();

                    // Stops after the first match, so only one category is updated per event.
                    break;
                }
            }
        });
    }

    /// <summary>
    /// Builds the messages summary from the period and count. For example, Last30Days with 12 gives
    /// "&lt;30-days label&gt; (&lt;count text for 12&gt;)".
    /// </summary>
    private string ConvertMessPeriodSelectedToString(int type, int count)
    {
        string strText = string.Empty;
        string strTypeText = string.Empty;

        // A value outside these six periods leaves the label empty, so the result is just the
        // count part, or empty text when count is 0.
        switch ((MessagePeriodType)type)
        {
            case MessagePeriodType.All:
                strTypeText = "MMU_SelectMsgPeriodAll".GetLocalized();
                break;
            case MessagePeriodType.Last2Years:
                strTypeText = "MMU_SelectMsgPeriodLast2Years".GetLocalized();
                break;
            case MessagePeriodType.Last1Years:
                // Last1Years is shown with the 12-months resource key.
                strTypeText = "MMU_SelectMsgPeriodLast12Months".GetLocalized();
                break;
            case MessagePeriodType.Last6Months:
                strTypeText = "MMU_SelectMsgPeriodLast6Months".GetLocalized();
                break;
            case MessagePeriodType.Last3Months:
                strTypeText = "MMU_SelectMsgPeriodLast3Months".GetLocalized();
                break;
            case MessagePeriodType.Last30Days:
                strTypeText = "MMU_SelectMsgPeriodLast30Days".GetLocalized();
                break;
        }

        // With count 0 only the period label is shown, without the parenthesised count.
        if (count > 0)
            strText = $"{strTypeText} ({string.Format("MSG_MsgItemCount".GetLocalized(), count)})";
        else
            strText = strTypeText;

        return strText;
    }
}
