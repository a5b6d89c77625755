/*
 * Presents the apps category of a backup as a selectable list, where a secure-folder entry carries
 * child folders whose selection follows its own. A category-loaded event delivers the list on the
 * UI thread. The Applications setter then writes each entry's Description, the state is
 * snapshotted, the remembered all-selected flag is reapplied and the summary texts are refreshed.
 * Selection changes go through SetAllFilesAsSelected and the secure-folder helpers, SaveState and
 * RevertState keep one snapshot, and GetSelectedInfo splits the selected entries into four lists
 * by app type. ShowAlertPopup shows per-app notice text built by GetAlertContent.
 */
using Microsoft.UI.Dispatching;
using Microsoft.Windows.ApplicationModel.Resources;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Services;
using SmartSwitchApp.Utils;
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using SmartSwitchApp.Converters;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Models.Backup.Interface;
using SmartSwitchApp.ViewModels.Backup.Second;
using Samsung.OneUI.WinUI.Controls;

namespace SmartSwitchApp.ViewModels.Backup;

/// <summary>
/// Backup page for apps, including the secure folder entry (SecureFolder_Self), whose
/// selection fans out to its SecureFolders children.
/// </summary>
public class AppsPageViewModel : SelectableViewModelBase, ISelectable
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Supplies DevInfo, from which GetOsVer reads the device OS version for the calendar notice.
    /// </summary>
    private readonly IProfileService _profileService;
    /// <summary>
    /// Snapshot taken by SaveState; RevertState assigns a clone of it back through Applications,
    /// together with _prevAllFileSelected.
    /// </summary>
    private ObservableCollection<Application> _prevApplications;

    private bool _prevAllFileSelected;

    private ObservableCollection<Application> _applications;

    public AppsPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, INavigationService navigationService,  IEventAggregator eventAggregator, IProfileService profileService)
        : base(bnrService, uiThreadService, eventAggregator, (int)BnRCategory.Apps_Category)
    {
        _navigationService = navigationService;
        InitializeBase();
        _profileService = profileService;
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Localized format string with a count placeholder; the Applications setter,
        // UpdateSecureFolderSelection and UpdateAllSelectedFilesTextboxState fill it with a number
        // of items.
        _items = "MSG_Selected".GetLocalized();
        CategoryDescriptionText = $"{"MSG_Select_ItemsToBackup".GetLocalized()} {"MSG_AppsDataCantBring2".GetLocalized()}";;
    }
    
    protected override void Uninitialize()
    {
        // Hides an open alert dialog through the UI-thread service before base teardown runs.
        if (_dialog != null)
            _uiThreadService.UpdateUIThread(() =>
            {
                _dialog.Hide();
            });

        base.Uninitialize();
    }
    
    public ObservableCollection<Application> Applications
    {
        get => _applications;
        set
        {
            // After the change is notified, every entry's Description is rebuilt; a null list is
            // walked as empty.
            SetProperty(ref _applications, value);
            

            foreach (var app in _applications.OrEmptyIfNull())
            {
                if (app.ItemType == ItemType.SecureFolder_Self)
                {
                    // A locked secure folder (Enable false) shows the unlock notice instead of a
                    // count and size.
                    if (!app.Enable)
                    {
                        app.Description = "MSG_UnlockSecureFolderNotice".GetLocalized();
                    }
                    else
                    {
                        // Example: a secure folder with 3 children shows the _items text formatted
                        // with 3, then " / " and the converted byte size; with SecureFolders null
                        // the count is 0.
                        app.Description = string.Format(CultureInfo.CurrentCulture, _items, app.SecureFolders?.Count ?? 0) + " / " +
                                          SizeInBytesToHumanReadableConverter.Convert(app.Size);
                    }
                }
                else
                {
                    if (app.Size > 0)
                    {
                        app.Description = SizeInBytesToHumanReadableConverter.Convert(app.Size) ?? "";
                    }
                    else
                    {
                        // Entries with no bytes lose their button text and show the no-data label.
                        app.ButtonType = "";
                        app.Description = "MNU_NoData".GetLocalized();
                    }
                }
            }
        }
    }
    protected override void OnBnRCategoryLoadedEvent(object obj)
    {
        // Runs on the UI thread because it replaces the bound collection and flags.
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // A payload of any other type leaves the current list in place, but the remaining
            // steps still run.
            if (obj is ObservableCollection<Application> applications)
            {
                Applications = applications;
            }
            
            // The snapshot is taken before the selection below is applied, so a revert returns to
            // the list as delivered and to the AllFileSelected value from before this load.
            SaveState();
            AllFileSelected = AllFileSelectedBeforeLoaded;
            // Reapplies the all-selected choice kept from before loading to every enabled entry,
            // then refreshes the count, size and check-box texts.
            SetAllFilesAsSelected(AllFileSelected);
            UpdateAllSelectedFilesTextboxState();
            IsLoadingData = false;
        });
    }

    public override void UpdateAllSelectedFilesTextboxState()
    {
        // Example: two selected apps of 100 and 300 bytes give the _items text formatted with 2
        // and the converted size of 400 bytes.
        SelectedItemsCount =
            string.Format(CultureInfo.CurrentCulture, _items, Applications?.Count(x => x.Selected) ?? 0);
        TotalSelectedFiles =
            SizeInBytesToHumanReadableConverter.Convert(Applications?.Where(p => p.Selected).Sum(a2 => a2.Size) ?? 0);
        // True when no enabled entry is unselected, so disabled entries never clear the
        // all-selected box; a null list counts as all selected.
        AllFileSelected = !Applications?.Any(a => a.Enable && a.Selected != true) ?? true;
    }
    
    public override void SetAllFilesAsSelected(bool isChecked)
    {
        // UpdateSecureFolderSamsungApp runs for every entry, enabled or not, while selection
        // changes reach enabled entries only.
        foreach (var app in _applications.OrEmptyIfNull())
        {
            // 단말 설치 상태와 상관없이 Selected 값을 변경하면 안된다. 체크박스 선택이 가능하지 않기때문.
            // 다만 패키지 관련 업무로직에서 보조키 처리로직을 위한 Samsung Apps 앱 판별로직 유지 위해 이하 로직 예외 처리
            UpdateSecureFolderSamsungApp(app);
            
            if (app.Enable)
            {
                app.Selected = isChecked;
                UpdateSecureFolderSelection(app);
            }
        }
    }
    
    protected override bool IsSomethingsSelected()
    {
        var isSomethingChecked = Applications.Any(a => a.Selected);

        return isSomethingChecked;
    }

    // 보안 폴더 내부 삼성 앱인지 판별 
    public void UpdateSecureFolderSamsungApp(Application app)
    {
        // Copies the parent's AppType onto each secure-folder child; entries without children are
        // left unchanged.
        if (app != null && app.SecureFolders != null)
        {
            foreach (var securefolder in app.SecureFolders)
            {
                securefolder.AppType = app.AppType;
            }
        }
    }
    
    // 보안 폴더 내부 이미지 영상 동기화
    public void UpdateSecureFolderSelection(Application app)
    {
        // Pushes the parent's selection down to each child, then derives the parent's Size and
        // Description from the selected children.
        if (app != null && app.SecureFolders != null)
        {
            foreach (var securefolder in app.SecureFolders)
            { 
                securefolder.Selected = app.Selected;
            }
            
            // Example: children of 100 and 300 bytes give Size 400 and a count of 2 when selected,
            // and Size 0 with a count of 0 when cleared.
            app.Size = app.SecureFolders.Where(a => a.Selected).Sum(s => s.Size);
            app.Description = string.Format(CultureInfo.CurrentCulture, _items, app.SecureFolders.Count(s => s.Selected))
                              + " / "
                              + SizeInBytesToHumanReadableConverter.Convert(app.Size);

            // Resolves the secure-folder page view model from the app's service scope and passes
            // it the new selection; if that service is not a SelectableViewModelBase, nothing is
            // updated there.
            if (App.Current.Scope.ServiceProvider.GetService(typeof(SecureFolderPageViewModel)) is SelectableViewModelBase vm)
            {
                vm.UpdateState(app.Selected);
            }
        }
    }

    public void NavigateToPage(Type page, object parameter = null)
    {
        // Navigates to the given page type with the current Applications list as its navigation
        // parameter.
        _navigationService.NavigateToType(page, Applications, null);
    }
    
    #region 팝업
    
    public async Task ShowAlertPopup(Microsoft.UI.Xaml.XamlRoot root, Application app)
    {
        // Creates the dialog, fills its title, body and close button, waits until it is closed,
        // then releases it.
        CreateDialog(root, DialogWidthSizeEnum.Small);
        
        // QuavilorApp names are resource keys and are localized; other names are shown as stored.
        _dialog.Title = (app.AppType == AppType.QuavilorApp) ? app.Name.GetLocalized() : app.Name; // AppType.Local -> ApkFile.Extras.Lable
        _dialog.Content = GetAlertContent(app);
        _dialog.Action1ButtonText = "MNU_SSPC_Close".GetLocalized();
        
        await _dialog.ShowAsync(null);
        
        ReleaseDialog();
    }
    
    public string GetAlertContent(Application app)
    {
        var content = string.Empty;
        // The package name is checked first, then the resource-key Name of built-in entries; an
        // entry matching neither gets an empty body.
        if (app.ApkFile.apkListWrapper.ApkPkgName == "com.kakao.talk")
        {

            // Steps are numbered by passing "1", "2" and "3" into the localized format strings.
            content = 
                string.Format("MSG_KakaotalkTooltip3_1".GetLocalized(), "MNU_KakaoTalk".GetLocalized())
                + "\n"
                + "MSG_KakaotalkTooltip3_2".GetLocalized()
                + "\n"
                + string.Format("MSG_KakaotalkTooltip3_3".GetLocalized(), "1", "MNU_KakaoTalk".GetLocalized())
                + "\n"
                + string.Format("MSG_KakaotalkTooltip3_4".GetLocalized(), "2")
                + "\n"
                + string.Format("MSG_KakaotalkTooltip3_5".GetLocalized(), "3", "MNU_SmartSwitch".GetLocalized(), "MNU_KakaoTalk".GetLocalized());
        }
        else if (app.ApkFile.apkListWrapper.ApkPkgName == "jp.naver.line.android")
        {
            content = $"{"MSG_KakaotalkTooltip3_2".GetLocalized()}\n"
                      + "1. " + "MSG_BackupLineNotice1".GetLocalized() + "\n"
                      + "2. " + "MSG_BackupLineNotice2".GetLocalized() + "\n"
                      + "3. " + "MSG_BackupLineNotice3".GetLocalized();
        }
        else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.whatsapp")
        {
            content = "MSG_KakaotalkTooltip3_2".GetLocalized()
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_1".GetLocalized(), "1", "MNU_WhatsApp".GetLocalized())
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_4".GetLocalized(), "2")
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_5".GetLocalized(), "3")
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_6".GetLocalized(), "4", "MNU_SmartSwitch".GetLocalized(), "MNU_WhatsApp".GetLocalized());
        }
        else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.tencent.mm")
        {
            content = "MSG_KakaotalkTooltip3_2".GetLocalized()
                      + "\n"
                      + string.Format("MSG_WeChatToolTip1_1".GetLocalized(), "1", "MNU_WeChat".GetLocalized())
                      + "\n"
                      + string.Format("MSG_WeChatToolTip1_2".GetLocalized(), "2")
                      + "\n"
                      + string.Format("MSG_WeChatToolTip1_3".GetLocalized(), "3", "MNU_SmartSwitch".GetLocalized(), "MNU_WeChat".GetLocalized());
        }
        else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.viber.voip")
        {
            // The second part formats MSG_WhatsAppToolTip1_7 with an empty number, drops its first
            // character and appends it directly after step 1, with no line break between them.
            content = "MSG_KakaotalkTooltip3_2".GetLocalized()
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_1".GetLocalized(), "1", "MNU_Viber".GetLocalized())
                      + string.Format("MSG_WhatsAppToolTip1_7".GetLocalized(), "", "MNU_Viber".GetLocalized()).Substring(1, string.Format("MSG_WhatsAppToolTip1_7".GetLocalized(), "", "MNU_Viber".GetLocalized()).Length - 1)
                      + "\n"
                      + string.Format("MSG_WhatsAppToolTip1_3".GetLocalized(), "2")
                      + "\n"
                      + string.Format("MSG_KakaotalkTooltip3_5".GetLocalized(), "3", "MNU_SmartSwitch".GetLocalized(), "MNU_Viber".GetLocalized());
        }
        else if (app.Name == "MNU_Calendar1")
        {
            // With an OS version of 29 or above the Calendar_Tooltip_3 line is left out; a missing
            // version reads as 0 and keeps it.
            if(GetOsVer() >= 29)
            {
                content = "MSG_Calendar_Tooltip_2".GetLocalized()
                        + "\n"
                        + "- " + "MSG_Calendar_Tooltip_4".GetLocalized()
                        + "\n"
                        + "- " + "MSG_Calendar_Tooltip_5".GetLocalized();
            }
            else
            {
                content = "MSG_Calendar_Tooltip_2".GetLocalized()
                        + "\n"
                        + "- " + "MSG_Calendar_Tooltip_3".GetLocalized()
                        + "\n"
                        + "- " + "MSG_Calendar_Tooltip_4".GetLocalized()
                        + "\n"
                        + "- " + "MSG_Calendar_Tooltip_5".GetLocalized();
            }
        }
        else if (app.Name == "MNU_Email")
        {
            content = "MSG_EMailAccountInformationNotice1".GetLocalized();
         }
        else if (app.Name == "MNU_Application")
        {
            content = "MSG_ApplicationRestoreSelection2".GetLocalized();
        }
        return content;
        
    }

    private int GetOsVer()
    {
        var devInfo = _profileService.DevInfo;
        int osVer = 0;
                
        // Returns 0 when the profile has no device info or no "OsVer" key.
        if (devInfo != null && devInfo.ContainsKey("OsVer"))
                {
                    osVer = int.Parse(devInfo["OsVer"].ToString());
                }
        return osVer;
    }
    #endregion
    
    #region SaveState & RevertState
    public void SaveState()
    {
        // Keeps a clone of the list and the current all-selected flag as the single revert point;
        // each call overwrites the previous one.
        _prevApplications = _applications?.Clone();
        _prevAllFileSelected = AllFileSelected;
    }

    public void RevertState()
    {
        // Runs on the UI thread; a null snapshot sets the list to null.
        _uiThreadService.UpdateUIThreadAsync(() =>
        {
            // Goes through the Applications setter, so the change is notified and each
            // Description is rewritten.
            Applications = _prevApplications?.Clone();
            AllFileSelected = _prevAllFileSelected;
            // Also resets the pre-load flag, so a later category load reapplies the reverted
            // choice.
            AllFileSelectedBeforeLoaded = _prevAllFileSelected;            

        });
    }
    #endregion
    
    #region ISelectable 인터페이스
    public object GetSelectedInfo()
    {
        // Returns null while data is still loading, so callers get nothing from a half-loaded
        // list.
        if (IsLoadingData) return null;
        
        // The four lists are returned as a tuple in this order: item types, APK entries,
        // secure-folder category items and adaptive items.
        var itemTypeList = new List<ItemType>();
        var apkListWrapperList = new List<ApkList>();
        var categoryIdsList = new List<SecurefolderCategoryItem>();
        var adaptiveTypeList = new List<AdaptiveItem>();

        foreach (var app in Applications.OrEmptyIfNull())
        {
            if (app.Selected)
            {
                // Example: a selected QuavilorApp secure folder adds its ItemType plus the
                // CategoryItems of each selected child; a selected AdaptiveApp adds only its
                // AdaptiveItem; any other type adds its ApkFile.
                if (app.AppType == AppType.QuavilorApp)
                {
                    itemTypeList.Add(app.ItemType);
            
                    if (app.ItemType == ItemType.SecureFolder_Self)
                    {
                        foreach (var securefolder in app.SecureFolders)
                        { 
                            if (securefolder.Selected)
                            {
                                categoryIdsList.AddRange(securefolder.CategoryItems);
                            }
                        }
                    }
                }
                else if(app.AppType == AppType.AdaptiveApp)
                {
                    adaptiveTypeList.Add(app.AdaptiveItem);
                }
                else
                {
                    apkListWrapperList.Add(app.ApkFile);
                }
            }
        }
        return (itemTypeList, apkListWrapperList, categoryIdsList, adaptiveTypeList);
    }
    #endregion
}
