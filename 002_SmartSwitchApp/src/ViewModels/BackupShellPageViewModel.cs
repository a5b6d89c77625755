/*
 * Drives the backup item-selection screen, from loading the phone's categories through the
 * confirmation popups to starting the backup. Initialize builds default category lists for phone
 * and external storage and subscribes to service and device events. LoadCategories asks the BnR
 * service to load every category, and each category's data is then loaded by a child view model
 * resolved from App.Current.Scope.ServiceProvider. When every tracked category reports back,
 * selection is enabled and a snapshot is saved for RevertState. CheckToBackupStart builds the
 * selection data through MakeBnRItems, runs up to three confirmation popups and then hands that
 * data to BackupStart. Failure and connection events from the services show or hide the shared
 * dialog, and Uninitialize releases what Initialize and AddEventHandlers attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.DataTypes.Enums;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Views;
using SmartSwitchApp.Views.Backup;
using SmartSwitchApp.Views.Backup.Progress;
using SmartSwitchApp.Views.Device;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Models;
using SmartSwitchApp.Helpers;
using CommunityToolkit.Mvvm.ComponentModel;
using SmartSwitchApp.Events;
using CommunityToolkit.Mvvm.Messaging;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.Utils;
using SmartSwitchApp.DataTypes.Collections;
using static SmartSwitchApp.Core.Models.BnRPopupFailInfo;
using SmartSwitchApp.Views.Backup.Dialogs;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.ViewModels;

/// <summary>
/// Selection state lives both here, as Category.Selected flags, and in child view models looked up
/// by type from the app scope, so UpdateViewModelState and ChangeViewModelsState have to keep the
/// two sides in step.
/// </summary>
public class BackupShellPageViewModel : ScopedViewModel
{
    private readonly IBnRService _bnrService;
    private readonly IDeviceManager _deviceManager;
    private readonly INavigationService _navigationService;
    private readonly IUIThreadService _uiThreadService;
    private readonly IItemService _itemService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IProfileService _profileService;
    private readonly IEtcService _etcService;
    private readonly IPreferenceService _preferenceService;

    /// <summary>
    /// Subscription handles returned by the event aggregator; Uninitialize disposes both, so
    /// Initialize must have run first.
    /// </summary>
    private Events.Events<ChangeItemSelectionEvent> _subscribeOfSelection;
    private Events.Events<ChangeCategoryLoadingEvent> _subscribeOfCategoryLoading;

    /// <summary>
    /// Set to FailedByUnplug while the unplug dialog is open so that OnDeviceDisconnectedEvent
    /// leaves that dialog on screen; the disconnect handler resets it to None.
    /// </summary>
    private BnRPopupFailInfo.PopupFailType _popupType = BnRPopupFailInfo.PopupFailType.None;

    // Backup these collections to check changes at any time
    private ObservableCollection<Category> _prevCategories;
    /// <summary>
    /// Both snapshots are written by SaveState and read by RevertState, which clones them again so
    /// one snapshot can be restored many times.
    /// </summary>
    private ObservableCollection<Category> _prevCategoriesExternal;
    /// <summary>
    /// Check-box and quantity text captured with the category snapshots, so a revert restores the
    /// header exactly as it was saved.
    /// </summary>
    private bool _prevIsSelectAllChecked;
    private string _prevSelectedItemsQuantity;
    // <Category enum, LoadingSucceed>
    private Dictionary<int, bool> _categoriesLoaded;

    // For backup, phone data
    private ObservableCollection<Category> _categories;
    /// <summary>
    /// Becomes true only after every tracked category has finished loading; LoadCategories then
    /// takes its short path instead of reloading.
    /// </summary>
    public bool IsInitialized { get; private set; }
    public ObservableCollection<Category> Categories { get => _categories; set => SetProperty(ref _categories, value); }
    // For backup, external storages data
    private ObservableCollection<Category> _categoriesExternal;
    public ObservableCollection<Category> CategoriesExternal { get => _categoriesExternal; set => SetProperty(ref _categoriesExternal, value); }
    /// <summary>
    /// Read once in Initialize; when false, external categories are left out of the counts, the
    /// quantity text and the selection built for backup.
    /// </summary>
    private bool _hasExternalData = false;
    public bool HasExternalData { get => _hasExternalData; private set => SetProperty(ref _hasExternalData, value); }
    /// <summary>
    /// -1 means no list entry is selected; GoToFirstCategory sets at most one of the two indexes to
    /// a real position.
    /// </summary>
    private int _selectedIndex = -1;
    public int SelectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }
    private int _selectedIndexOfExternal = -1;
    public int SelectedIndexOfExternal { get => _selectedIndexOfExternal; set => SetProperty(ref _selectedIndexOfExternal, value); }
    private bool _isSelectAllChecked;
    public bool IsSelectAllChecked { get => _isSelectAllChecked; set => SetProperty(ref _isSelectAllChecked, value); }
    private string _selectedItemsQuantity;
    public string SelectedItemsQuantity { get => _selectedItemsQuantity; set => SetProperty(ref _selectedItemsQuantity, value); }
    private string _titleText;
    public string TitleText { get => _titleText; set => SetProperty(ref _titleText, value); }
    private string _descriptionText;
    public string DescriptionText { get => _descriptionText; set => SetProperty(ref _descriptionText, value); }
    private bool _isLoading;
    public bool IsLoading { get => _isLoading; set => SetProperty(ref _isLoading, value); }
    /// <summary>
    /// Kept true while loading and whenever the selected count is zero; RevertState clears it
    /// directly.
    /// </summary>
    private bool _isBackupButtonDisabled;
    public bool IsBackupButtonDisabled { get => _isBackupButtonDisabled; set => SetProperty(ref _isBackupButtonDisabled, value); }
    /// <summary>
    /// True when any category item contains alert.
    /// </summary>
    private bool _isExcludeItemsAlert = false;
    public bool IsExcludeItemsAlert { get => _isExcludeItemsAlert; private set => SetProperty(ref _isExcludeItemsAlert, value); }
    /// <summary>
    /// Set by the disconnect handler and cleared at the start of CheckToBackupStart; each popup
    /// checks it after its dialog closes, so a dialog closed by disconnection is not taken as the
    /// user's answer.
    /// </summary>
    private bool IsPopupForceHide { get; set; } = false;

    public BackupShellPageViewModel(
        IBnRService bnrService,
        IDeviceManager deviceManager,
        INavigationService navigationService,
        IUIThreadService uiThreadService,
        IEventAggregator eventAggregator,
        IItemService itemService,
        IProfileService profileService,
        IEtcService etcService,
        IPreferenceService preferenceService)
    {
        _bnrService = bnrService;
        _deviceManager = deviceManager;
        _navigationService = navigationService;
        _uiThreadService = uiThreadService;
        _itemService = itemService;
        _eventAggregator = eventAggregator;
        _profileService = profileService;
        _etcService = etcService;
        _preferenceService = preferenceService;

        InitializeBase();
    }

    /// <summary>
    /// Resets the screen to defaults: localized header text, event subscriptions, default category
    /// lists and an empty loaded-category table.
    /// </summary>
    protected override void Initialize()
    {
        // Localized
        TitleText = "MNU_BackupItems".GetLocalized();
        DescriptionText = "MNU_SelectDataToBackup".GetLocalized();

        // Selection changes from child pages and category-loading notices both reach this view
        // model through these subscriptions.
        _subscribeOfSelection = _eventAggregator.Subscribe<ChangeItemSelectionEvent>(OnItemSelectionChanged);
        _subscribeOfCategoryLoading = _eventAggregator.Subscribe<ChangeCategoryLoadingEvent>(OnCategoryLoadChanged);

        // Decides whether the external list gets entries here and whether external categories
        // count anywhere later.
        HasExternalData = _deviceManager.IsExternalMemoryExist();
        // Reset when loading
        IsExcludeItemsAlert = false;

        Categories = new ObservableCollection<Category>();
        // One default Category, selected, is built for each BnRCategory value except 0, 3, 5 and
        // 12; OnSupportCategoryLoaded later replaces the whole list.
        foreach (BnRCategory c in Enum.GetValues(typeof(BnRCategory)))
        {
            switch ((int)c)
            {
                case 0: // main
                case 3:
                case 5: // watches
                case 12:
                    continue;
                default:
                    Categories.Add(GetCategoryDefautInfo((int)c));
                    break;
            }
        }

        // The external list is always recreated, so it is empty rather than null when no external
        // memory exists.
        CategoriesExternal = new ObservableCollection<Category>();
        if (HasExternalData)
        {
            // Every BnRCategoryEx value gets a default entry with no exclusions.
            foreach (BnRCategoryEx c in Enum.GetValues(typeof(BnRCategoryEx)))
            {
                CategoriesExternal.Add(GetCategoryDefautInfo((int)c));
            }
        }

        // Emptied here and refilled in OnSupportCategoryLoaded with one entry per category that
        // has items.
        _categoriesLoaded = new Dictionary<int, bool>();

        AddEventHandlers();
    }

    /// <summary>
    /// Disposes the two aggregator subscriptions and detaches the service handlers that
    /// AddEventHandlers attached.
    /// </summary>
    protected override void Uninitialize()
    {
        _subscribeOfSelection.Dispose();
        _subscribeOfCategoryLoading.Dispose();
        RemoveEventHandlers();
    }

    /// <summary>
    /// Each handler added here is removed in RemoveEventHandlers; adding twice without removing
    /// would run each handler twice per event.
    /// </summary>
    private void AddEventHandlers()
    {
        _bnrService.OnSupportCategoryLoaded += OnSupportCategoryLoaded;
        _bnrService.OnBnRCategoryLoadedEvent += OnBnRCategoryLoadedEvent;
        _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
        _deviceManager.OnDeviceConnectingEvent += OnDeviceConnectingEvent;
        _bnrService.OnPopupFailedEvent += OnPopupBackupFailedEvent;
    }

    private void RemoveEventHandlers()
    {
        _bnrService.OnSupportCategoryLoaded -= OnSupportCategoryLoaded;
        _bnrService.OnBnRCategoryLoadedEvent -= OnBnRCategoryLoadedEvent;
        _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
        _deviceManager.OnDeviceConnectingEvent -= OnDeviceConnectingEvent;
        _bnrService.OnPopupFailedEvent -= OnPopupBackupFailedEvent;
    }

    /// <summary>
    /// Passes the frame to the navigation service, which every NavigateToPage call below then uses.
    /// </summary>
    public void ChangeFrame(Frame frame)
    {
        _navigationService.ChangeFrame(frame);
    }

    /// <summary>
    /// Has two paths. Once loading is done, it only refocuses the first category and, in FUS mode,
    /// selects all and starts the backup. Otherwise it starts a full load: everything marked
    /// selected, the button disabled, the loading page shown and the service asked for all
    /// categories.
    /// </summary>
    public void LoadCategories()
    {
        if (IsInitialized)
        {
            // Focus first category
            GoToFirstCategory();

            // FUS mode runs without user input: every category with items is selected and, after a
            // 500 ms delay, CheckToBackupStart runs as if the backup button were pressed.
            if (_bnrService.GetFUSBnRMode())
            {
                IsSelectAllChecked = true;
                SelectAllCheckbox(IsSelectAllChecked);
                _uiThreadService.UpdateUIThreadAsync(async () =>
                {
                    await Task.Delay(500);
                    await CheckToBackupStart();
                });
            }

            return;
        }

        // Update items quantity description
        RefreshCheckedItemsQuantity();

        // Both flags stay set until OnBnRCategoryLoadedEvent or OnCategoryLoadChanged clears
        // IsLoading and recomputes the button state.
        IsSelectAllChecked = true;
        IsLoading = IsBackupButtonDisabled = true;
        NavigateToPage(typeof(LoadingPage));
        _bnrService.LoadAllCategories();
    }

    #region ViewModel <-> Model

    /// <summary>
    /// Builds a selected Category with its localization key and icon path; an id with no case here
    /// keeps only its number and Selected flag.
    /// </summary>
    private Category GetCategoryDefautInfo(int categoryId)
    {
        Category category = new Category();
        category.CategoryNum = categoryId;
        category.Selected = true;

        switch (categoryId)
        {
            case 1: // call and contacts
                category.Name = "MNU_CallAndContacts";
                category.IconPath = "../Assets/Images/Backup/ic_call_and_contacts.png";
                break;
            case 2: // messages
                category.Name = "MNU_Message";
                category.IconPath = "../Assets/Images/Backup/ic_messages.png";
                break;
            case 4: // apps
                category.Name = "MNU_Apps";
                category.IconPath = "../Assets/Images/Backup/ic_apps.png";
                break;
            case 5: // watches
                category.Name = "MNU_GalaxyWearable";
                category.IconPath = "../Assets/Images/Backup/ic_wear.png";
                break;
            case 6: // home screen
                category.Name = "MSG_HomeScreen";
                category.IconPath = "../Assets/Images/Backup/ic_homescreen.png";
                break;
            case 7: // settings
                category.Name = "MNU_Settings";
                category.IconPath = "../Assets/Images/Backup/ic_settings.png";
                break;
            case 8: // photo
            // Ids 12 to 15 share name and icon with 8 to 11 and differ only by IsExternalItem,
            // which OnSupportCategoryLoaded uses to split the two lists.
            case 12: //photo(SD_EXTERNAL)
                category.Name = "MNU_Image1";
                category.IconPath = "../Assets/Images/Backup/ic_images.png";
                category.IsExternalItem = (categoryId == 12);
                break;
            case 9: // video
            case 13: // video(SD_EXTERNAL)
                category.Name = "MNU_Video";
                category.IconPath = "../Assets/Images/Backup/ic_videos.png";
                category.IsExternalItem = (categoryId == 13);
                break;
            case 10: // audio
            case 14: // audio(SD_EXTERNAL)
                category.Name = "MNU_Audio_1";
                category.IconPath = "../Assets/Images/Backup/ic_audio.png";
                category.IsExternalItem = (categoryId == 14);
                break;
            case 11: // documents
            case 15: // documents(SD_EXTERNAL)
                category.Name = "MNU_DocumentsAndFiles";
                category.IconPath = "../Assets/Images/Backup/ic_documents.png";
                category.IsExternalItem = (categoryId == 15);
                break;
        }

        return category;
    }

    #region Device Manager event
    /// <summary>
    /// Hides the open dialog unless its content is a string containing "USB 3.0"; non-string
    /// content counts as an empty string and is hidden too.
    /// </summary>
    private void OnDeviceConnectingEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if ((_dialog?.Content as string ?? string.Empty).IndexOf("USB 3.0") == -1)
            {
                _dialog?.Hide();
            }
        });
    }

    /// <summary>
    /// Clears the current action so a later CheckToBackupStart is not blocked, and raises
    /// IsPopupForceHide so the popup awaiting an answer treats its result as forced.
    /// </summary>
    private void OnDeviceDisconnectedEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            IsPopupForceHide = true;

            // The unplug notice stays open so the user can read it; any other dialog is closed.
            if (_popupType != BnRPopupFailInfo.PopupFailType.FailedByUnplug)
            {
                _dialog?.Hide();
            }

            _popupType = BnRPopupFailInfo.PopupFailType.None;
        });
    }
    #endregion

    #region Loaded category event
    /// <summary>
    /// Every page change in this view model goes through this overload.
    /// </summary>
    public void NavigateToPage(Type page, object? parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    /// <summary>
    /// Maps the category number to its page type through CategoryHelper, then navigates to that
    /// type.
    /// </summary>
    public void NavigateToPage(Category c, object? parameter = null)
    {
        Type page = CategoryHelper.ConvertCategoryToPage(c.CategoryNum);
        NavigateToPage(page, parameter);
    }

    /// <summary>
    /// Replaces both lists with the supported categories reported by the service, split by
    /// IsExternalItem, then starts the data load for every category that has items.
    /// </summary>
    private void OnSupportCategoryLoaded(object? obj)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if (obj is ObservableCollection<Category> categories)
            {
                // Update categories from supported backup info
                Categories = new ObservableCollection<Category>(categories.OrEmptyIfNull().Where(wh => wh.IsExternalItem == false));
                CategoriesExternal = new ObservableCollection<Category>(categories.OrEmptyIfNull().Where(wh => wh.IsExternalItem == true));
                _categoriesLoaded.Clear();
                // Only categories with items are tracked, each starting as not loaded. For
                // example, if categories 1, 2 and 8 have items and 4 has none, the table holds {1:
                // false, 2: false, 8: false}, and category 4 is never waited for.
                _categoriesLoaded = categories.OrEmptyIfNull().Where(wh => wh.items?.Count > 0).
                    ToDictionary(c => c.CategoryNum, c => false);

                // Each FillCategoryData call returns at its first await, so the loads for all
                // tracked categories run side by side.
                foreach (var categoryLoaded in _categoriesLoaded.OrEmptyIfNull())
                {
                    // FillCategoryData with thread
                    FillCategoryData(categoryLoaded.Key);
                }
            }
        });
    }

    /// <summary>
    /// Runs the child view model's LoadCategoryData on a pool thread; async void means the caller
    /// neither waits for it nor sees its exceptions.
    /// </summary>
    private async void FillCategoryData(int category)
    {
        await Task.Run(() =>
        {
            Type viewModel = CategoryHelper.ConvertCategoryToViewModel(category);
            if (App.Current.Scope.ServiceProvider.GetService(viewModel) is BackupViewModelBase backup)
            {
                backup.LoadCategoryData();
            }
        });
    }

    /// <summary>
    /// Called once per loaded category. It hands the data to that category's child view model,
    /// marks the category done, and finishes loading when nothing is left pending.
    /// </summary>
    private void OnBnRCategoryLoadedEvent(int category, object? obj)
    {
        if (category == (int)BnRCategory.None)
        {
            // A None category asks the service for the supported categories and marks nothing as
            // loaded.
            _bnrService.GetSupportCategories();

            return;
        }

        Type viewModel = CategoryHelper.ConvertCategoryToViewModel(category);
        // A category whose view model does not resolve to BackupViewModelBase is not marked, so
        // its entry stays false.
        if (App.Current.Scope.ServiceProvider.GetService(viewModel) is BackupViewModelBase backup)
        {
            backup.OnBnRCategoryLoadedEventBase(obj);

            // Mark this category is loaded
            _categoriesLoaded[category] = true;
        }

        // Check to finish loading and start backup if all categories are loaded
        if (!_categoriesLoaded.OrEmptyIfNull().Any(wh => wh.Value == false))
        {
            // Reached when no tracked category is still false, which includes an empty table.
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                IsLoading = false;
                IsBackupButtonDisabled = GetTotalSelectedItems() == 0;
                // Alert for backup-restrictions on item <-> Category(serviceName)
                IsExcludeItemsAlert = Categories.OrEmptyIfNull().Any(wh => wh.backupAlertItems?.Count > 0);

                // Focus first category
                GoToFirstCategory();

                // Selection is reset to all, counted, and only then snapshotted, so RevertState
                // returns to this fully selected state.
                MarkAllItems(true);
                RefreshCheckedItemsQuantity();
                SaveState();
                IsInitialized = true;

                // In FUS mode the backup starts as soon as loading finishes, with no user action.
                if (_bnrService.GetFUSBnRMode())
                {
                    await CheckToBackupStart();
                }
            });
        }
    }
    #endregion

    #region Check boxes updates
    /// <summary>
    /// Sets the Selected flag on every category that has items, updates the counts, then tells each
    /// of those categories' child view models about its new state.
    /// </summary>
    public void SelectAllCheckbox(bool isChecked)
    {
        MarkAllItems(isChecked);
        RefreshCheckedItemsQuantity();
        // Update Select State of ViewModels
        List<ObservableCollection<Category>> doubleCategoryList = new List<ObservableCollection<Category>>();
        doubleCategoryList.Add(Categories);
        doubleCategoryList.Add(CategoriesExternal);
        foreach (var categories in doubleCategoryList.OrEmptyIfNull())
        {
            foreach (Category c in categories.OrEmptyIfNull())
            {
                // Update items only if have items
                if (c.items?.Count > 0)
                {
                    UpdateViewModelState(c);
                }
            }
        }
    }

    /// <summary>
    /// Categories without items keep their current Selected flag; IsSelectAllChecked is set
    /// directly, and RefreshCheckedItemsQuantity may overwrite it afterwards.
    /// </summary>
    public void MarkAllItems(bool isSelectAllChecked)
    {
        List<ObservableCollection<Category>> doubleCategoryList = new List<ObservableCollection<Category>>();
        doubleCategoryList.Add(Categories);
        doubleCategoryList.Add(CategoriesExternal);
        foreach (var categories in doubleCategoryList.OrEmptyIfNull())
        {
            foreach (Category c in categories.OrEmptyIfNull())
            {
                // Update items only if have items
                if (c.items?.Count > 0)
                {
                    c.Selected = isSelectAllChecked;
                }
            }
        }

        // Update checkbox and items count
        IsSelectAllChecked = isSelectAllChecked;
    }

    /// <summary>
    /// The check box ends up ticked only when the selected count equals the number of categories
    /// with items. For example, with 5 categories holding items and 4 selected, the box is cleared
    /// and the text is "MSG_Selected" formatted with 4.
    /// </summary>
    public void RefreshCheckedItemsQuantity()
    {
        int categoryCount = Categories.Count(wh => wh.items?.Count > 0);
        if (HasExternalData)
        {
            categoryCount += CategoriesExternal.Count(wh => wh.items?.Count > 0);
        }

        // Categories only
        int selectedItems = GetTotalSelectedItems();

        // Start backup disabled in case 0 items selected
        IsBackupButtonDisabled = (selectedItems == 0);

        // Update items count
        SelectedItemsQuantity = string.Format("MSG_Selected".GetLocalized(), selectedItems);

        // Update checkbox
        IsSelectAllChecked = (categoryCount == selectedItems);
    }

    /// <summary>
    /// Counts categories flagged Selected, whether or not they have items; external ones count only
    /// when HasExternalData is true.
    /// </summary>
    private int GetTotalSelectedItems()
    {
        int selectedItems = Categories.Count(item => item.Selected);
        int selectedItemsExternal = HasExternalData ? CategoriesExternal.Count(item => item.Selected) : 0;
        return selectedItems + selectedItemsExternal;
    }

    /// <summary>
    /// Uses reflection on a pool thread to call a public UpdateState method taking the category's
    /// Selected value; if the type has no such method, nothing happens.
    /// </summary>
    public async void UpdateViewModelState(Category category)
    {
        await Task.Run(() =>
        {
            // Notify selected state to child's ViewModel
            Type viewModel = CategoryHelper.ConvertCategoryToViewModel(category.CategoryNum);
            // Only a resolved instance deriving from ViewModelBase is updated.
            if (App.Current.Scope.ServiceProvider.GetService(viewModel) is ViewModelBase vm)
            {
                MethodInfo? method = viewModel.GetMethod("UpdateState");
                method?.Invoke(vm, new object[] { category.Selected });
            }
        });
    }
    #endregion

    /// <summary>
    /// Runs the whole pre-backup sequence in order: snapshot, build the selection, three optional
    /// popups, then BackupStart. Any popup that stops the sequence resets the current action to
    /// None.
    /// </summary>
    public async Task CheckToBackupStart()
    {
        Logger.Instance.LogMessage($"+ BnRAction: {_itemService.GetCurrentBnRAction()}");

        // Any action already in progress, such as a running backup, makes this a no-op, which
        // keeps a second press from starting another backup.
        if (_itemService.GetCurrentBnRAction() != (int)BnRActionType.None)
        {
            return;
        }

        // The snapshot is taken before the popups, so returning from a cancelled page can restore
        // the choices made so far.
        SaveState();

        // Cleared here so only a disconnection during this run can force the popups closed.
        IsPopupForceHide = false;
        // The popup checks below read the selection data this builds, so it has to run first.
        MakeBnRItems();

        // Check to show Talk Backup popup.
        if (await CheckToShowKakaoTalkPopup() == true)
        {
            // True means the user cancelled, or the dialog was closed by a disconnection.
            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            return;
        }

        // Check to show two phone popup.
        if (await CheckTwoPhone() == false)
        {
            // False means the user cancelled this popup; a dialog closed by disconnection still
            // reports true.
            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            return;
        }

        // Check to show excluded content popup.
        if (await CheckExcludedContent() == false)
        {
            // False only when the user cancels; confirming removes the locked items from the
            // selection and carries on.
            _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            return;
        }

        // Navigate to progress page and start.
        await BackupStart();
        Logger.Instance.LogMessage($"- BnRAction: {_itemService.GetCurrentBnRAction()}");
    }

    /// <summary>
    /// Marks the action as Backup, which also lets OnPopupBackupFailedEvent react to failures, then
    /// passes every list in the selection data to the service with its count.
    /// </summary>
    public async Task BackupStart()
    {
        _itemService.SetCurrentBnRAction((int)BnRActionType.Backup);

        var backupData = _itemService.GetSelectionData4Backup();

        // The service call runs on a pool thread, so the navigation to the progress page below is
        // also issued from that thread.
        await Task.Run(() =>
        {
            bool succeed = _bnrService.BeforeStartBackup(
                backupData.BackupFolderPath,
                backupData.BackupSelectedItems.ToArray(),
                backupData.BackupSelectedItems.Count,
                (int)backupData.ContactSaveType,
                backupData.Period,
                backupData.AllSelectedFiles.ToArray(),
                backupData.AllSelectedFiles.Count,
                backupData.BnrMediaStorageType.ToArray(),
                backupData.BnrMediaStorageType.Count,
                backupData.Apks.ToArray(),
                backupData.Apks.Count,
                backupData.SecureFolderCategories.ToArray(),
                backupData.SecureFolderCategories.Count,
                backupData.AdaptiveItems.ToArray(),
                backupData.AdaptiveItems.Count,
                backupData.StrWatchBackupIds);

            Logger.Instance.LogMessage($"BackupStart: {backupData.BackupFolderPath} --> {succeed}");

            // On failure the action goes back to None, leaving this page in place so
            // CheckToBackupStart can be tried again.
            if (succeed)
            {
                NavigateToPage(typeof(BackupProgressShellPage));
            }
            else
            {
                _itemService.SetCurrentBnRAction((int)BnRActionType.None);
            }
        });
    }

    /// <summary>
    /// Collect select items, it has to be called before start backup.
    /// </summary>
    public void MakeBnRItems()
    {
        //Create copy of the Category objects to iterate as they can be changed during iteration
        var selectedCategories = Categories.Where(item => item.Selected)?.ToList() ?? new List<Category>();

        // External categories are added only when external memory was present at initialization.
        if (HasExternalData)
        {
            selectedCategories.AddRange(CategoriesExternal.Where(item => item.Selected)?.ToList() ?? new List<Category>());
        }

        // Starts a fresh selection object that this method fills; BackupStart and the popup checks
        // read the selection back through GetSelectionData4Backup.
        var backupData = _itemService.ResetSelectionData4Backup();
        backupData.BackupFolderPath = _preferenceService.GetBackupFolderPathChanged();
        // The set removes item types shared by several categories; the map ORs storage bits per
        // item type, with 1 for phone and 2 for external storage.
        HashSet<ItemType> selectedItems = new HashSet<ItemType>();
        Dictionary<ItemType, int> dicMediaStorageType = new Dictionary<ItemType, int>();
        IServiceProvider serviceProvider = App.Current.Scope.ServiceProvider;
        foreach (Category c in selectedCategories)
        {
            Type viewModelType = CategoryHelper.ConvertCategoryToViewModel(c.CategoryNum);
            object? viewModelTypeService = serviceProvider.GetService(viewModelType);
            // The external list is identified by id here: any id at or above Images_Category_EX
            // counts as external storage.
            bool isExternalStorageCategory = (c.CategoryNum >= (int)BnRCategoryEx.Images_Category_EX);
            // A child view model that is not ISelectable contributes all of its category's items.
            if (viewModelTypeService is ISelectable viewModelSelectable)
            {
                // Null means the child view model offers no detail, so every item of the category
                // is taken.
                var selectedInfo = viewModelSelectable.GetSelectedInfo();
                if (selectedInfo == null)
                {
                    foreach (var item in c.items)
                    {
                        selectedItems.Add(item);
                        // 2024.5.27 For Android 14/15
                        // photo category is managed by EXTERNAL just only once for 14/15.
                        // Implemented FUS folder type: vmgr/bnr/Android15/StorageAccessFramework/**external**/photos.bnr 
                        if (c.IsExternalItem || (c.CategoryNum >= (int)BnRCategory.Images_Category && c.CategoryNum <= (int)BnRCategory.DocFiles_Category))
                        {
                            // Items in external or media categories get storage bits. For example,
                            // Photo seen first in the phone images category gets 1, then in the
                            // external images category 1 | 2 = 3.
                            int mediaStorageType = 0;
                            dicMediaStorageType.TryGetValue(item, out mediaStorageType);
                            mediaStorageType |= isExternalStorageCategory ? 2 : 1;
                            dicMediaStorageType[item] = mediaStorageType;

                            // Photo and Video also set the same bits on their external sub-types,
                            // so both entries are sent to the service.
                            if (item == ItemType.Photo || item == ItemType.Video)
                            {
                                ItemType subItemType = (item == ItemType.Photo) ? ItemType.TYPE_PHOTO_EXTERNAL : ItemType.TYPE_VIDEO_EXTERNAL;
                                int typeExternal = 0;
                                dicMediaStorageType.TryGetValue(subItemType, out typeExternal);
                                typeExternal |= isExternalStorageCategory ? 2 : 1;
                                dicMediaStorageType[subItemType] = typeExternal;
                            }
                        }
                    }

                    continue;
                }

                // Non-null info is decoded per category, which can also fill contact type, message
                // period, apps, watch ids and files.
                MakeBnRItemsFromInfo(backupData, selectedItems, dicMediaStorageType, c, isExternalStorageCategory, selectedInfo);
            }
            else
            {
                selectedItems.UnionWith(c.items.OrEmptyIfNull());
            }
        }

        // Every item is sent with UI_None as its UI type.
        foreach (var item in selectedItems)
        {
            backupData.BackupSelectedItems.Add(new BnRSelectedItem { ItemType = item, BnrUIType = BnRTypes.BnRUIItemType.UI_None });
        }

        // Each storage value is 1, 2 or 3, depending on which storages contributed the item type.
        foreach (var mediaStorage in dicMediaStorageType)
        {
            backupData.BnrMediaStorageType.Add(new BnRMediaStorageType { ItemType = mediaStorage.Key, StorageType = mediaStorage.Value });
        }
    }

    /// <summary>
    /// Fills the selection data from a child view model's info object, whose runtime type depends
    /// on the category; info of an unexpected type is skipped for the pattern-matched cases.
    /// </summary>
    private static void MakeBnRItemsFromInfo(BackupSelectionData backupData, HashSet<ItemType> selectedItems, Dictionary<ItemType, int> dicMediaStorageType, Category c, bool isExternal, object? info)
    {
        switch (c.CategoryNum)
        {
            case (int)BnRCategory.CallContacts_Category:
                // Direct casts, so info for these two categories has to be exactly the expected
                // type.
                backupData.ContactSaveType = (CallAndContactsSaveType)info;
                selectedItems.UnionWith(c.items.OrEmptyIfNull());
                break;
            case (int)BnRCategory.Messages_Category:
                backupData.Period = (MessagePeriodsItem)info;
                selectedItems.UnionWith(c.items.OrEmptyIfNull());
                break;
            case (int)BnRCategory.Apps_Category:
                // Apps info is a four-part tuple of item types, APKs, secure-folder categories and
                // adaptive items.
                if (info is ValueTuple<List<ItemType>, List<ApkList>, List<SecurefolderCategoryItem>, List<AdaptiveItem>> appInfo)
                {
                    var (app, apks, securefolderCategory, adaptiveItems) = appInfo;
                    selectedItems.UnionWith(app.OrEmptyIfNull());
                    foreach (var e in apks)
                    {
                        // It's easy to validate if there's only one application to back up.
                        // But, while preparing for multiple applications to back up, it requires validation again below.
                        ApkListWrapper apk = e.apkListWrapper;
                        // OBB entries are copied into one unmanaged block so the service receives
                        // a pointer and a count.
                        if (apk.countOfObbFiles > 0)
                        {
                            try
                            {
                                // Marshal.SizeOf gives the unmanaged size of one Obbfiles entry,
                                // which is used as the stride between entries.
                                int sizeOfObbFiles = Marshal.SizeOf<Obbfiles>();

                                // The checked multiplication throws OverflowException instead of
                                // wrapping. For example, with a size of 100 and 3 files it
                                // allocates 300 bytes, and the entries start at offsets 0, 100 and
                                // 200.
                                nint ptr = Marshal.AllocHGlobal(checked(sizeOfObbFiles * apk.countOfObbFiles));
                                apk.pOBBFiles = ptr;
                                // The pointer is recorded in the selection data's AllocatedPtrs
                                // list, which keeps each allocation made here in one place.
                                backupData.AllocatedPtrs.Add(ptr);

                                for (int i = 0; i < apk.countOfObbFiles; ++i)
                                {
                                    nint single = nint.Add(ptr, i * sizeOfObbFiles);
                                    Marshal.StructureToPtr(e.ObbFiles[i], single, false);
                                }
                            }
                            catch (OverflowException ex)
                            {
                                Logger.Instance.WriteErrorLog(ex);
                                // When the size overflows, the count is set to zero and the APK is
                                // still added.
                                apk.countOfObbFiles = 0;
                            }
                        }

                        // The APK is added with its OBB pointer and count as set above.
                        backupData.Apks.Add(apk);
                    }

                    // These two lists replace any earlier value instead of being appended to.
                    backupData.SecureFolderCategories = securefolderCategory;
                    backupData.AdaptiveItems = adaptiveItems;
                }
                break;
            case (int)BnRCategory.GalaxyWearable_Category:
                // Each wearable adds its item type; each watch backup also appends its id and a
                // ';'. For example, ids A and B give "A;B;".
                if (info is List<Wearable> type5List)
                {
                    foreach (var b in type5List)
                    {
                        selectedItems.Add(b.ItemType);
                        if (b.ItemType == ItemType.GalaxyWatchBackup)
                        {
                            backupData.StrWatchBackupIds = backupData.StrWatchBackupIds + b.WatchBackupId + ";";
                        }
                    }
                }
                break;
            case (int)BnRCategory.Settings_Category:
                if (info is List<ItemType> settings)
                {
                    selectedItems.UnionWith(settings.OrEmptyIfNull());
                }
                break;
            case (int)BnRCategory.Images_Category:
            case (int)BnRCategory.Videos_Category:
            case (int)BnRCategory.Audio_Category:
            case (int)BnRCategory.DocFiles_Category:
            case (int)BnRCategoryEx.Images_Category_EX:
            case (int)BnRCategoryEx.Videos_Category_EX:
            case (int)BnRCategoryEx.Audio_Category_EX:
            case (int)BnRCategoryEx.DocFiles_Category_EX:
                // Media info is a tuple of item types, selected files and an isAndroid15 flag; an
                // item type is selected only when at least one file carries it.
                if (info is ValueTuple<HashSet<ItemType>, List<SFile>, bool> mediaInfo)
                {
                    var (f, ff, isAndroid15) = mediaInfo;
                    foreach (var item in f)
                    {
                        if (ff.Any(f => f._itemType == item))
                        {
                            selectedItems.Add(item);

                            // Set data for SD Card ForCloud and Back up phone(SD card ForCloud mediaStorageType is 2).
                            int mediaStorageType = 0;
                            dicMediaStorageType.TryGetValue(item, out mediaStorageType);
                            // Same storage bit rule as in MakeBnRItems: 2 for an external
                            // category, 1 otherwise.
                            mediaStorageType |= isExternal ? 2 : 1;
                            dicMediaStorageType[item] = mediaStorageType;

                            // 2023.11.21 For Android 13
                            // For AndroidAPI33 and above, Photo, Video category has been added only available external item for backup item.
                            // MEDIA_IMAGE_EXTERNAL(source type - 85) is added automatically when selected MEDIA_IMAGE(source type - 8) in files.xml file.
                            // Newly added supported files for Android 13
                            // We cannot find exclusived file path externally now.
                            // Specify external media file path. But it can't be guaranteed in another vendor's phone.
                            //      MEDIA_IMAGE_EXTERNAL  --> 04-1. Selected(userSelected) Android 13 MediaStore photo
                            //      MEDIA_VIDEO_EXTERNAL  --> 04-2. Selected(userSelected) Android 13 MediaStore video
                            // 2024.5.27 For Android 14/15
                            // photo category is managed by EXTERNAL only once for 14/15.
                            // [Android 15 - photo] StorageAccessFramework/**external**/photos.bnr - 45 types
                            // [Android 14 - audio, docs, photo, video] {AndroidPath}/data0/files/mnt/external/sdcard/**external**/{category name}.bnr
                            if (isAndroid15)
                            {
                                // External sub-type bits are set only when the tuple's isAndroid15
                                // flag is true.
                                if (item == ItemType.Photo || item == ItemType.Video)
                                {
                                    ItemType subItemType = (item == ItemType.Photo) ? ItemType.TYPE_PHOTO_EXTERNAL : ItemType.TYPE_VIDEO_EXTERNAL;
                                    int typeExternal = 0;
                                    dicMediaStorageType.TryGetValue(subItemType, out typeExternal);
                                    typeExternal |= isExternal ? 2 : 1;
                                    dicMediaStorageType[subItemType] = typeExternal;
                                }
                            }
                        }
                    }
                    // Every file in the list is added, including files whose item type is not in
                    // the selected set.
                    backupData.AllSelectedFiles.AddRange(ff);
                }
                break;
        }
    }
    #endregion

    #region Popups
    /// <summary>
    /// Returns true to stop the backup. A confirmation dialog is shown for each selected APK with
    /// this package name; confirming moves on to the next APK.
    /// </summary>
    private async Task<bool> CheckToShowKakaoTalkPopup()
    {
        var backupData = _itemService.GetSelectionData4Backup();

        // Talk Backup Popup
        foreach (var item in backupData.Apks)
        {
            if (item.ApkPkgName == "com.kakao.talk")
            {
                string title = string.Empty;
                string content = string.Empty;

                title = string.Format("MSG_KakaoTalk_PopupTitle".GetLocalized(), "MNU_KakaoTalk".GetLocalized());
                content = string.Empty;

                content = "MSG_KakaotalkTooltip3_2".GetLocalized();
                content += "\n" + string.Format("MSG_KakaotalkTooltip3_3".GetLocalized(), "1", "MNU_KakaoTalk".GetLocalized());
                content += "\n" + string.Format("MSG_KakaotalkTooltip3_4".GetLocalized(), "2");
                content += "\n" + string.Format("MSG_KakaotalkTooltip3_5".GetLocalized(), "3", "MNU_SmartSwitch".GetLocalized(), "MNU_KakaoTalk".GetLocalized());

                // The shared dialog is created for each check and released once it closes, so only
                // one popup exists at a time.
                CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);

                _dialog.Title = title;
                _dialog.Content = content;
                _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
                _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

                var result = await _dialog.ShowAsync(null);

                ReleaseDialog();

                // IsForceHide would be true when go back by status event
                if (IsPopupForceHide == true || result == Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Secondary)
                {
                    // A disconnection during the dialog also stops the backup, even if Confirm was
                    // pressed.
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Shows a continue-or-cancel dialog when the device info marks the owner as "TwoPhone". Cancel
    /// stops the service and shows the cancelled page; a dialog closed by disconnection returns
    /// true.
    /// </summary>
    private async Task<bool> CheckTwoPhone()
    {
        JObject? devInfo = _profileService.DevInfo;
        if (devInfo != null && devInfo.ContainsKey("UserOwner") && devInfo["UserOwner"].ToString() == "TwoPhone")
        {
            CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);

            _dialog.Title = "MNU_TwophoneService".GetLocalized();
            _dialog.Content = "MSG_TwophoneServiceDescription5".GetLocalized() + "\n" + "MSG_TwophoneServiceDescription3".GetLocalized();
            _dialog.Action1ButtonText = "MNU_Continue".GetLocalized();
            _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

            var result = await _dialog.ShowAsync(null);

            ReleaseDialog();

            // Go to backup
            if (IsPopupForceHide == false)
            {
                if (result == Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Secondary)
                {
                    CancelPopup();
                    NavigateToPage(typeof(BackupProgressCancelledPage));
                }

                return result != Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Secondary;
            }
        }

        return true;
    }

    /// <summary>
    /// Collects selected item types reported as locked in the device's CategoryInfoExtra and asks
    /// the user whether to continue without them; the result is false only on cancel.
    /// </summary>
    private async Task<bool> CheckExcludedContent()
    {
        var backupData = _itemService.GetSelectionData4Backup();

        bool isShealthExist = backupData.BackupSelectedItems.Any(item => item.ItemType == ItemType.SHealth);
        bool isSecureFolderExist = backupData.BackupSelectedItems.Any(item => item.ItemType == ItemType.SecureFolder_Self);

        JObject? devInfo = _profileService.DevInfo;
        if (devInfo != null && devInfo.ContainsKey("CategoryInfoExtra"))
        {
            List<ItemType> lockedList = new List<ItemType>();

            bool isHandOffUnlocked = false;
            bool isShealthUnlocked = false;
            bool isSecureFolderUnlocked = false;
            // Direct casts: CategoryInfoExtra must be an array of objects, and a secure-folder
            // entry must hold an Extra object with an isUnlocked value.
            var arrInfo = (JArray)devInfo["CategoryInfoExtra"];
            foreach (var v in arrInfo)
            {
                var obj = (JObject)v;
                if (obj.ContainsKey("Type"))
                {
                    var objType = obj["Type"].ToString();

                    // Health data counts as locked when its LockedCount is above zero and it is in
                    // the selection.
                    if (obj.ContainsKey("LockedCount") && obj["LockedCount"].Value<int>() > 0)
                    {
                        if (objType == "SHEALTH2" && isShealthExist == true)
                        {
                            isShealthUnlocked = true;
                            lockedList.Add(ItemType.SHealth);
                        }
                    }

                    // in case this phone has a SecureFolder
                    if (objType == "SECUREFOLDER_SELF" && isSecureFolderExist == true)
                    {
                        // The secure folder counts as locked when its Extra.isUnlocked value is
                        // false.
                        JObject settingsJObj = (JObject)obj["Extra"];
                        if (settingsJObj["isUnlocked"].Value<bool>() == false)
                        {
                            isSecureFolderUnlocked = true;
                            lockedList.Add(ItemType.SecureFolder_Self);
                        }
                    }
                }
            }

            if (lockedList.Count > 0)
            {
                CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);

                _dialog.Title = "MNU_ExcludedContent".GetLocalized();
                // The first flag stays false in this method, so only the health and secure-folder
                // lines can be turned on here.
                _dialog.Content = new BackupAlertExcludedContents(samsungNote: isHandOffUnlocked, shealth: isShealthUnlocked, securefolder: isSecureFolderUnlocked, osVer: GetOsVer());
                _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
                _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();

                var result = await _dialog.ShowAsync(null);

                ReleaseDialog();

                if (IsPopupForceHide == false)
                {
                    if (result == Samsung.OneUI.WinUI.Controls.OneUIContentDialogResult.Secondary)
                    {
                        CancelPopup();
                        NavigateToPage(typeof(BackupProgressCancelledPage));

                        return false;
                    }

                    // remove the items from the backup selection
                    foreach (var item in lockedList)
                    {
                        // First removes one entry per locked type; the entries came from a set, so
                        // each type appears at most once.
                        backupData.BackupSelectedItems.Remove(backupData.BackupSelectedItems.First(i => i.ItemType == item));
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Informational only: shows the exclusion flags from GetBackupExcludeItem with a single
    /// confirm button.
    /// </summary>
    public async Task ShowAlertExcludeItem()
    {
        List<bool> excludeItems = GetBackupExcludeItem();
        CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);
        _dialog.Title = "MNU_ExcludedContent".GetLocalized();
        _dialog.Content = new BackupAlertExcludedContents(samsungNote: excludeItems[0], shealth: excludeItems[1], securefolder: excludeItems[2], osVer: GetOsVer());
        _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();
        await _dialog.ShowAsync(null);
        ReleaseDialog();
    }

    /// <summary>
    /// Handles failure events only while loading or during a backup; otherwise the event is
    /// dropped.
    /// </summary>
    private void OnPopupBackupFailedEvent(object? data)
    {
        // Handle only for loading or backup progress shell page
        if ((IsLoading == false) && (_itemService.GetCurrentBnRAction() != (int)BnRActionType.Backup))
        {
            return;
        }

        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            if (data is BnRPopupFailInfo popup)
            {
                switch (popup.type)
                {
                    // After the notice, the backup-and-restore page is shown, unless a
                    // disconnection closed the dialog.
                    case BnRPopupFailInfo.PopupFailType.FailedByAsyncWorking:

                        CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);

                        _dialog.Title = "MNU_Notice".GetLocalized();
                        _dialog.Content = "MSG_RestoreDataFromDeviceTryAgain1".GetLocalized();
                        _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();

                        await _dialog.ShowAsync(null);

                        ReleaseDialog();

                        if (IsPopupForceHide == false)
                        {
                            NavigateToPage(typeof(BackupAndRestorePage));
                        }

                        break;

                    case BnRPopupFailInfo.PopupFailType.FailedByUnplug:
                        string contents = string.Empty;

                        // The message text "USB3.0" selects the reconnect-to-USB-3.0 wording; any
                        // other text gets the general disconnect message.
                        if (popup.strMessage == "USB3.0")
                        {
                            // error message for reconnecting with usb 3.0 port
                            contents = string.Format("{0}\n- {1}\n- {2}", "MSG_USB30DisconnectedMessage".GetLocalized(), "MSG_USB30DisconnectedMessage1".GetLocalized(), "MSG_USB30DisconnectedMessage2".GetLocalized());
                        }
                        else
                        {
                            contents = string.Format("{0} {1}", "MSG_FailByDisconnectMessage1".GetLocalized(), "MSG_FailByDisconnectMessage2".GetLocalized());
                        }

                        CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Middle);

                        _dialog.Title = "MNU_Notify".GetLocalized();
                        _dialog.Content = contents;
                        _dialog.Action1ButtonText = "MNU_Confirm".GetLocalized();

                        // Set before awaiting so that a disconnect arriving while the dialog is
                        // open leaves it up.
                        _popupType = BnRPopupFailInfo.PopupFailType.FailedByUnplug;
                        await _dialog.ShowAsync(null);

                        ReleaseDialog();

                        break;

                    case BnRPopupFailInfo.PopupFailType.FailedByCancelBackup:
                        
                        if (IsPopupForceHide == false)
                        {
                            // A cancel during loading returns to the backup-and-restore page;
                            // during a backup it shows the cancelled page.
                            NavigateToPage(IsLoading ? typeof(BackupAndRestorePage) : typeof(BackupProgressCancelledPage));
                        }

                        break;
                }
            }
        });
    }

    /// <summary>
    /// Fire-and-forget: the cancel request runs on a pool thread and the caller continues at once.
    /// </summary>
    public void CancelPopup()
    {
        // Cancel backup
        Task.Run(() =>
        {
            _bnrService.BnRCancel();
        });
    }
    #endregion

    #region Category navigation
    /// <summary>
    /// Snapshots both lists and the header values, then tells every backup child view model to save
    /// its own state.
    /// </summary>
    private void SaveState()
    {
        _prevCategories = Categories.Clone();
        _prevCategoriesExternal = CategoriesExternal.Clone();
        _prevIsSelectAllChecked = IsSelectAllChecked;
        _prevSelectedItemsQuantity = SelectedItemsQuantity;

        // Clear index to rebuild
        _selectedIndex = -1;
        // The backing fields are written directly, bypassing SetProperty, so no change
        // notification is raised for the cleared indexes.
        _selectedIndexOfExternal = -1;

        ChangeViewModelsState("SaveState");
    }

    /// <summary>
    /// Needs a prior SaveState. It restores clones of the snapshot, enables the button and tells
    /// the child view models to revert.
    /// </summary>
    public void RevertState()
    {
        Categories = _prevCategories.Clone();
        CategoriesExternal = _prevCategoriesExternal.Clone();
        IsSelectAllChecked = _prevIsSelectAllChecked;
        SelectedItemsQuantity = _prevSelectedItemsQuantity;
        IsBackupButtonDisabled = false;

        // Clear index to rebuild
        _selectedIndex = -1;
        _selectedIndexOfExternal = -1;

        ChangeViewModelsState("RevertState");
    }

    /// <summary>
    /// Scans this assembly for non-nested types in the SmartSwitchApp.ViewModels.Backup namespace,
    /// resolves each from the scope, and calls the method with the given name when the type's
    /// ISelectable interface declares it.
    /// </summary>
    private async void ChangeViewModelsState(string nameOfMethod)
    {
        await Task.Run(() =>
        {
            IServiceProvider serviceProvider = App.Current.Scope.ServiceProvider;
            foreach (Type viewModel in Assembly.GetExecutingAssembly().GetTypes().Where(wh => string.Equals(wh.Namespace, "SmartSwitchApp.ViewModels.Backup", StringComparison.Ordinal)
                                                                        && !wh.IsNested).ToArray().OrEmptyIfNull())
            {// Only accessable assembly(internal and public)
                if (serviceProvider.GetService(viewModel) is ViewModelBase categoryViewModel)
                {
                    var interfaceType = viewModel.GetInterface("ISelectable");
                    if (interfaceType?.GetMethod(nameOfMethod) is MethodInfo method)
                    {
                        method.Invoke(categoryViewModel, null);
                    }
                }
            }
        });
    }
    #endregion

    /// <summary>
    /// Updates the list that owns the category: an id below Images_Category_EX means the phone
    /// list, any other the external list. Counts are recomputed afterwards.
    /// </summary>
    private void OnItemSelectionChanged(ChangeItemSelectionEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            if (e.Category < (int)BnRCategoryEx.Images_Category_EX)
            {
                // Update internal categroy
                _categories.FirstOrDefault(c => c.CategoryNum == e.Category).Selected = e.IsSelected;
            }
            else
            {
                // Update SD card categroy
                _categoriesExternal.FirstOrDefault(c => c.CategoryNum == e.Category).Selected = e.IsSelected;
            }

            RefreshCheckedItemsQuantity();
        });
    }

    /// <summary>
    /// Ends the loading state and recomputes the button from the current selection, without waiting
    /// for the other tracked categories.
    /// </summary>
    private void OnCategoryLoadChanged(ChangeCategoryLoadingEvent e)
    {
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            IsLoading = false;
            IsBackupButtonDisabled = GetTotalSelectedItems() == 0;

            // Focus first category
            GoToFirstCategory();
        });
    }

    /// <summary>
    /// Returns three flags in a fixed order, read by position in ShowAlertExcludeItem: hand-off
    /// setting, health data and secure folder, all taken from the Apps category's alert items.
    /// </summary>
    public List<bool> GetBackupExcludeItem()
    {
        List<bool> excludeItems = new List<bool> { false, false, false };

        List<ItemType> excludeItemTypes = Categories.OrEmptyIfNull().Where(wh => wh.CategoryNum == (int)BnRCategory.Apps_Category).FirstOrDefault().backupAlertItems;
        excludeItems[0] = excludeItemTypes.OrEmptyIfNull().Any(wh => wh == ItemType.TYPE_HANDOFF_SETTING);
        excludeItems[1] = excludeItemTypes.OrEmptyIfNull().Any(wh => wh == ItemType.SHealth);
        excludeItems[2] = excludeItemTypes.OrEmptyIfNull().Any(wh => wh == ItemType.SecureFolder_Self);

        return excludeItems;
    }

    /// <summary>
    /// Returns 0 when device info or its OsVer key is absent; int.Parse throws if the value is not
    /// an integer.
    /// </summary>
    public int GetOsVer()
    {
        JObject devInfo = _profileService.DevInfo;
        // devInfo is null when the device is disconnected
        if (devInfo != null && devInfo.ContainsKey("OsVer"))
        {
            return int.Parse(devInfo["OsVer"].ToString());
        }
        return 0;
    }

    #region Private methods
    /// <summary>
    /// Focuses the first phone category that has items; an external category is focused only when
    /// no phone category has items, so at most one index ends up other than -1.
    /// </summary>
    private void GoToFirstCategory()
    {
        int firstIndex = -1;
        int firstIndexOfExternal = -1;

        // Prior internal item with review backup check screen
        // 2024.5.27 For Android 14/15
        // No items internally, MediaProvider would be removed on Android 14/15.
        var fistInternalCategory = Categories.OrEmptyIfNull().Where(wh => wh.items?.Count > 0).FirstOrDefault();
        if (fistInternalCategory != null)
        {
            firstIndex = Categories.IndexOf(fistInternalCategory);
        }
        else
        {
            var fistExternalCategory = CategoriesExternal.OrEmptyIfNull().Where(wh => wh.items?.Count > 0).FirstOrDefault();
            if (fistExternalCategory != null)
            {
                firstIndexOfExternal = CategoriesExternal.IndexOf(fistExternalCategory);
            }
        }

        SelectedIndex = firstIndex;
        SelectedIndexOfExternal = firstIndexOfExternal;
    }
    #endregion
}
