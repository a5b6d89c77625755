/*
 * Drives the restore page that lists the apps in a backup. FillContent reads a BackupDataItem and
 * sets IsApple before it assigns Applications, because the Applications setter uses IsApple to
 * rewrite each item's description text and icon path. SelectAll and
 * UpdateAllSelectedFilesTextboxState recompute the selected size and count. They also publish a
 * RestoreItemSelectionEvent for the Apps category on a background task. ShowAlertPopup shows a
 * dialog whose text comes from GetAlertContent, which picks a localized message by app type, item
 * type, package name and device OS version.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Newtonsoft.Json.Linq;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.DataTypes.Collections;
using Application = SmartSwitchApp.Core.Models.Application;

#endregion

namespace SmartSwitchApp.ViewModels.Restore;

public class RestoreAppsPageViewModel : ScopedViewModel
{
    private readonly IBnRService _bnrService;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavigationService _navigationService;
    private readonly IProfileService _profileService;
    private readonly IUIThreadService _uiThreadService;
    private ObservableCollection<Application> _applications;
    private bool _bSelectAll;
    private string _selectedText;
    private ulong _size;
    private string _strDescription;
    private string _strTitle;

    public RestoreAppsPageViewModel(IBnRService bnrService, INavigationService navigationService,
        IEventAggregator eventAggregator, IProfileService profileService, IUIThreadService uiThreadService)
        : base()
    {
        _bnrService = bnrService;
        _navigationService = navigationService;
        _eventAggregator = eventAggregator;
        _profileService = profileService;
        _uiThreadService = uiThreadService;
        InitializeBase();
    }

    public string AppTitleText
    {
        get => _strTitle;

        set => SetProperty(ref _strTitle, value);
    }

    public string AppDescriptionText
    {
        get => _strDescription;

        set => SetProperty(ref _strDescription, value);
    }

    public string SelectedItemsCount
    {
        get => _selectedText;

        set => SetProperty(ref _selectedText, value);
    }

    public ulong SelectedSize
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
    /// A plain auto-property with no change notification, so it must be set before Applications is
    /// assigned for the descriptions to follow it.
    /// </summary>
    public bool IsApple { get; set; }

    public string BackupFolderPath { get; set; }

    /// <summary>
    /// Rewrites each element's Description, ButtonType and IconPath in place before storing the
    /// collection. A null value skips the loop and is still stored.
    /// </summary>
    public ObservableCollection<Application> Applications
    {
        get => _applications;
        set
        {
            foreach (Application element in value.OrEmptyIfNull())
            {
                var strCountText = "";
                // A disabled item shows either its own localized description or the generic
                // cannot-restore notice, and its button type is cleared.
                if (!element.Enable) //case disabled manually
                {
                    strCountText = "MSG_CanNotRestoreItemNotice".GetLocalized();

                    // Description is read here and is overwritten at the end of this loop, so
                    // reassigning the same collection would localize the already-built text.
                    if (!string.IsNullOrEmpty(element.Description))
                    {
                        var appDescription = element.Description.GetLocalized();
                        if (!string.IsNullOrEmpty(appDescription))
                        {
                            strCountText = appDescription;
                        }
                    }

                    element.ButtonType = "";
                }
                else if (IsApple)
                {
                    // For Apple backups the item count is shown unless the count is zero or the
                    // item is one of the excluded types. For example, a Camera item with Count 5
                    // and Size 3000 gets the count text followed by " / " and the converted size.
                    if (element.Count != 0 &&
                        element.ItemType != ItemType.LOCALSETTINGS_ITUNES &&
                        element.ItemType != ItemType.LOCALSETTINGS_ITUNESDRM &&
                        element.ItemType != ItemType.LOCALSETTINGS_HOTSPOT_PH_APP &&
                        element.ItemType != ItemType.APPLIST)
                    {
                        strCountText = string.Format("MNU_Count_Items".GetLocalized(), element.Count.ToString());
                        if ((element.ItemType == ItemType.Camera) && (element.Size >= 1024))
                        {
                            strCountText +=
                                " / " + SizeInBytesToHumanReadableConverter.Convert(element.Size);
                        }
                    }
                }
                else if (element.Size >= 1024)
                {
                    strCountText = SizeInBytesToHumanReadableConverter.Convert(element.Size);
                }

                element.Description = strCountText;

                // A path that is neither an existing file nor under the bundled backup image
                // folder is replaced with the result of ImageHelper.GetSamsungIconPath.
                if (!File.Exists(element.IconPath) && !element.IconPath.StartsWith("/Assets/Images/Backup/"))
                {
                    element.IconPath = ImageHelper.GetSamsungIconPath(element.IconPath);
                }
            }

            // Set after the loop, so bound views receive elements that are already updated.
            SetProperty(ref _applications, value);
        }
    }

    protected override void Initialize()
    {
        // Goes through the setter, whose loop does nothing for an empty collection.
        Applications = new ObservableCollection<Application>();
    }

    protected override void Uninitialize()
    {
        // Hides a dialog that is still open, marshalling to the UI thread, before the base
        // teardown runs.
        if (_dialog != null)
        {
            _uiThreadService.UpdateUIThread(() => { _dialog.Hide(); });
        }

        base.Uninitialize();
    }

    #region Button Action

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }

    #endregion Button Action

    /// <summary>
    /// Data of any other type is ignored and leaves the page unchanged.
    /// </summary>
    public void FillContent(object data)
    {
        if (data is BackupDataItem backupDataItem)
        {
            BackupFolderPath = backupDataItem.Path;

            // Must precede the Applications assignment, which reads IsApple.
            IsApple = backupDataItem.IsApple;
            Applications = backupDataItem.Applications;

            if (IsApple)
            {
                AppTitleText = "MNU_DataIphoneApps".GetLocalized();
                AppDescriptionText = "MSG_TransferDataFromiPhoneApps".GetLocalized();
            }
            else
            {
                AppTitleText = "MNU_Apps".GetLocalized();
                AppDescriptionText = "MSG_SelectApplicationsToRestore".GetLocalized();
            }

            // Runs before the select-all state is computed and publishes the initial selection to
            // other listeners.
            UpdateAllSelectedFilesTextboxState();
            IsSelectAllChecked = IsSelectAll();
        }
    }

    /// <summary>
    /// Returns true when every enabled item is selected. Disabled items are ignored, so an empty or
    /// null list returns true.
    /// </summary>
    public bool IsSelectAll() //Check if all items are checked
    {
        if (Applications.OrEmptyIfNull().Any(item =>
            (item.Enable == true && item.Selected == false))) //Check if all items are checked
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only enabled items change, so disabled items keep whatever Selected value they already had.
    /// </summary>
    public void SelectAll(bool isSelected)
    {
        foreach (Application file in Applications.OrEmptyIfNull())
        {
            if (file.Enable is true)
            {
                file.Selected = isSelected;
            }
        }

        UpdateAllSelectedFilesTextboxState();
    }

    public void UpdateAllSelectedFilesTextboxState()
    {
        // Totals include every selected item, enabled or not. For example, two selected items of
        // 1000 and 3000 bytes give SelectedSize 4000 and a count of 2.
        SelectedSize = Applications.OrEmptyIfNull().Where(a => a.Selected).Sum(a2 => a2.Size);

        var count = Applications.OrEmptyIfNull().Count(a => a.Selected);
        SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), count);
        // Only clears the checkbox. Setting it when all items are selected is left to callers
        // through IsSelectAll.
        if (count == 0)
        {
            IsSelectAllChecked = false;
        }

        // The publish runs on the thread pool without being awaited, so subscribers receive the
        // event off the calling thread, and this method returns before they handle it.
        Task.Run(() =>
            _eventAggregator.Publish(new RestoreItemSelectionEvent
            {
                Category = (int)BnRCategory.Apps_Category,
                IsSelected = count > 0,
                SizeOfCategory = SelectedSize,
                CountOfCategory = count
            }));
    }

    #region Alert Action

    /// <summary>
    /// Returns an empty string when no branch matches the app.
    /// </summary>
    public string GetAlertContent(Application app)
    {
        var strContent = string.Empty;
        if (app.AppType == AppType.QuavilorApp)
        {
            if (app.ItemType == ItemType.MEMO_SSNOTE || app.ItemType == ItemType.MEMO_GALAXY_NOTE ||
                app.ItemType == ItemType.MEMO_FAVORITE ||
                app.ItemType == ItemType.MEMO_NOTE5)
            {
                var localizedAppName = app.Name.GetLocalized();
                strContent = string.Format("MSG_NoteRestoreTooltipSamsungNoteNotInstalled".GetLocalized(),
                    localizedAppName, localizedAppName);
            }
            else if (app.ItemType == ItemType.MEMO_GOOGLE_KEEP || app.ItemType == ItemType.MEMO_GOOGLE_MEMO ||
                     app.ItemType == ItemType.MEMO_NOTE4 || app.ItemType == ItemType.MEMO_PENUP)
            {
                // OS version 34 or higher selects one app-name key; lower versions, including the
                // 0 that GetOsVer returns when the version is unknown, select the other.
                var localizedAppName = (GetOsVer() >= 34
                    ? "MNU_AppName_NOTES"
                    : "MNU_NewSamsungNotes").GetLocalized();
                strContent = string.Format("MSG_MemoRestoreTooltipSamsungNoteNotInstalled".GetLocalized(),
                    localizedAppName);

                // Only Apple MEMO_NOTE4 items query the backup folder. One locked memo adds a
                // singular notice and more than one adds a counted notice, each placed in front.
                // Video memos append a notice directly, with no separator.
                if (app.ItemType == ItemType.MEMO_NOTE4 && IsApple)
                {
                    var countLockedMemo = _bnrService.GetAppleCountLockedMemo(BackupFolderPath);
                    var countVideoMemo = _bnrService.GetAppleCountVideoMemo(BackupFolderPath);
                    if (countLockedMemo > 0)
                    {
                        if (countLockedMemo == 1)
                        {
                            strContent = "MSG_ALockMemoNotTransfer".GetLocalized() + " " + strContent;
                        }
                        else
                        {
                            strContent = string.Format("MSG_SomeLockMemosNotTransfer".GetLocalized(),
                                countLockedMemo) + " " + strContent;
                        }
                    }

                    if (countVideoMemo > 0)
                    {
                        strContent += "MSG_MemoRestoreTooltipSupportVideos".GetLocalized();
                    }
                }
            }
            else if (app.ItemType == ItemType.KidsMode)
            {
                // Version 34 or higher, 29 to 33, and exactly 28 each use a different localized
                // name. Any other value, for example 0 when unknown, keeps the unlocalized
                // app.Name, which fills both placeholders.
                var osVersion = GetOsVer();
                var kidsHomeAppName = app.Name;
                if (osVersion >= 34)
                {
                    kidsHomeAppName = "MNU_AppName_KIDS".GetLocalized();
                }
                else if (osVersion >= 29)
                {
                    kidsHomeAppName = "MNU_SamsungKids".GetLocalized();
                }
                else if (osVersion == 28)
                {
                    kidsHomeAppName = "MNU_KidsHome".GetLocalized();
                }

                strContent = string.Format("MSG_KidsModeRestoreTooltipNotInstalled".GetLocalized(), kidsHomeAppName,
                    kidsHomeAppName);
            }
            else if (app.ItemType == ItemType.SecureFolder_Self)
            {
                strContent = "MSG_AppListRestoreNoti".GetLocalized();
            }
        }
        else
        {
            // Items that are not QuavilorApp are matched by package name, and each match builds
            // numbered step lines separated by newlines.
            if (app.ApkFile.apkListWrapper.ApkPkgName == "com.kakao.talk")
            {
                strContent =
                    string.Format("MSG_KakaotalkTooltip3_1".GetLocalized(), "MNU_KakaoTalk".GetLocalized());
                strContent += "\n" + "MSG_KakaotalkTooltip3_2".GetLocalized();
                strContent += "\n" +
                              string.Format("MSG_KakaotalkTooltip3_3".GetLocalized(), "1",
                                  "MNU_KakaoTalk".GetLocalized());
                strContent += "\n" + string.Format("MSG_KakaotalkTooltip3_4".GetLocalized(), "2");
                strContent += "\n" +
                              string.Format("MSG_KakaotalkTooltip3_5".GetLocalized(), "3",
                                  "MNU_SmartSwitch".GetLocalized(), "MNU_KakaoTalk".GetLocalized());
            }
            else if (app.ApkFile.apkListWrapper.ApkPkgName == "jp.naver.line.android")
            {
                // The steps are numbered inline by the format string, not passed as arguments.
                strContent = string.Format("{0}\n1. {1}\n2. {2}\n3. {3}",
                    "MSG_KakaotalkTooltip3_2".GetLocalized(), "MSG_BackupLineNotice1".GetLocalized(),
                    "MSG_BackupLineNotice2".GetLocalized(), "MSG_BackupLineNotice3".GetLocalized());
            }
            else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.whatsapp")
            {
                strContent = "MSG_KakaotalkTooltip3_2".GetLocalized();
                strContent += "\n" +
                              string.Format("MSG_WhatsAppToolTip1_1".GetLocalized(), "1",
                                  "MNU_WhatsApp".GetLocalized());
                strContent += "\n" + string.Format("MSG_WhatsAppToolTip1_4".GetLocalized(), "2");
                strContent += "\n" + string.Format("MSG_WhatsAppToolTip1_5".GetLocalized(), "3");
                strContent += "\n" +
                              string.Format("MSG_WhatsAppToolTip1_6".GetLocalized(), "4",
                                  "MNU_SmartSwitch".GetLocalized(), "MNU_WhatsApp".GetLocalized());
            }
            else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.tencent.mm")
            {
                strContent = "MSG_KakaotalkTooltip3_2".GetLocalized();
                strContent += "\n" +
                              string.Format("MSG_WeChatToolTip1_1".GetLocalized(), "1", "MNU_WeChat".GetLocalized());
                strContent += "\n" + string.Format("MSG_WeChatToolTip1_2".GetLocalized(), "2");
                strContent += "\n" + string.Format("MSG_WeChatToolTip1_3".GetLocalized(), "3",
                    "MNU_SmartSwitch".GetLocalized(), "MNU_WeChat".GetLocalized());
            }
            else if (app.ApkFile.apkListWrapper.ApkPkgName == "com.viber.voip")
            {
                strContent = "MSG_KakaotalkTooltip3_2".GetLocalized();
                strContent += "\n" +
                              string.Format("MSG_WhatsAppToolTip1_1".GetLocalized(), "1", "MNU_Viber".GetLocalized());
                // The formatted text is built with an empty first argument. Its first character is
                // then dropped and the rest is appended directly to the previous line, without a
                // newline.
                var tmp = string.Format("MSG_WhatsAppToolTip1_7".GetLocalized(), "", "MNU_Viber".GetLocalized());
                strContent += tmp.Substring(1, tmp.Length - 1);
                strContent += "\n" + string.Format("MSG_WhatsAppToolTip1_3".GetLocalized(), "2");
                strContent += "\n" +
                              string.Format("MSG_KakaotalkTooltip3_5".GetLocalized(), "3",
                                  "MNU_SmartSwitch".GetLocalized(), "MNU_Viber".GetLocalized());
            }
        }

        return strContent;
    }

    /// <summary>
    /// Returns 0 when DevInfo is null or has no "OsVer" key. Otherwise it parses the stored value
    /// as an integer, and int.Parse throws if the value is not numeric.
    /// </summary>
    private int GetOsVer()
    {
        var osVersion = 0;
        var devInfo = _profileService.DevInfo;
        if (devInfo != null)
        {
            if (devInfo.ContainsKey("OsVer"))
            {
                osVersion = int.Parse(devInfo["OsVer"].ToString());
            }
        }

        return osVersion;
    }

    /// <summary>
    /// CreateDialog must run before the dialog fields are set, and ReleaseDialog runs only after
    /// the awaited dialog closes. The title is localized only for QuavilorApp items; other titles
    /// use the raw name.
    /// </summary>
    public async Task ShowAlertPopup(XamlRoot root, Application app)
    {
        CreateDialog(root);

        _dialog.Title = app.AppType == AppType.QuavilorApp ? app.Name.GetLocalized() : app.Name;
        _dialog.Content = GetAlertContent(app);
        _dialog.Action1ButtonText = "MNU_SSPC_Close".GetLocalized();
        await _dialog.ShowAsync();
        ReleaseDialog();
    }

    #endregion Alert Action
}
