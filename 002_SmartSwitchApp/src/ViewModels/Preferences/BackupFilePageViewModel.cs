/*
 * Backs the preferences page that lists backups recorded in a history XML file under the user's
 * application-data folder. From that page the user can delete selected backups, pick a backup
 * folder and set backup encryption. Backup-service events only mark the list as stale, and the
 * next SetBackupFilesData call rebuilds it on the UI thread from the history file.
 * DeleteBackupFile uses the XMLPath stored by that load, so the list has to be loaded before any
 * deletion. The folder and encryption setters copy each new value into the current preference
 * setting.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using Newtonsoft.Json;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.DataTypes.Enums;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Windows.Storage.Pickers;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Preferences;
public class BackupFilePageViewModel : ScopedViewModel
{
    #region Private Variables
    private readonly IBnRService _bnrService;
    private readonly IDeviceManager _deviceManager;
    private readonly INavigationService _navigationService;
    private readonly IUIThreadService _uiThreadService;
    /// <summary>
    /// Holds CurrentSetting; the BackupFolderLocationLink and IsEncryptedChecked setters write
    /// straight into it.
    /// </summary>
    private readonly IPreferenceService _preferenceInformation;
    private readonly IEtcService _etcService;
    #endregion

    private string _backupFolderLocationLink;
    private ObservableCollection<BackupInfo> _backupFiles;
    private string _encryptedNoticeText;
    /// <summary>
    /// Set by GetBackuplistFromHistoryFile and read later by DeleteBackupFile, which has no other
    /// source for the history file path.
    /// </summary>
    private string _XMLPath;
    private bool _isEnableDeleteButton;
    private bool _isLoadingData;
    private string _loadingText;
    private bool _isEncryptedChecked;
    private bool _isEnableEncrypted;
    private double _encryptOpacity;
    private bool _hasBackupFiles;
    private string _encryptedDescription;

    /// <summary>
    /// Stale-list flag: events set it and SetBackupFilesData clears it once a reload has been
    /// queued.
    /// </summary>
    private bool _needUpdateBackupFiles;

    public BackupFilePageViewModel(
        IBnRService bnrService,
        IDeviceManager deviceManager,
        INavigationService navigationService,
        IUIThreadService uiThreadService,
        IPreferenceService preferenceInformation,
        IEtcService etcService)
    {
        #region IOC
        _bnrService = bnrService;
        _deviceManager = deviceManager;
        _navigationService = navigationService;
        _uiThreadService = uiThreadService;
        _preferenceInformation = preferenceInformation;
        _etcService = etcService;
        #endregion

        // The "7.0" argument fills the placeholder in the first localized message, and the second
        // message is appended after a space.
        EncryptedNoticeText = string.Format("MSG_CannotRestoreEncryotedDataLowerVersion".GetLocalized(), "7.0") + " " + "MSG_CheckDeviceVersionBeforeEncrypting".GetLocalized();
        BackupFiles = new ObservableCollection<BackupInfo>();
        EncryptOpacity = 1.0;
        // Starting with the stale flag set makes the first SetBackupFilesData call load the
        // history file instead of only resetting an empty list.
        NeedUpdateBackupFiles = true;
        IsLoadingData = true;
        HasBackupFiles = true;
        InitializeBase();
    }

    #region Inherited Virtual Methods
    protected override void Initialize()
    {
        // Subscribes to the backup-service events before the base initialization runs;
        // Uninitialize removes the same handlers.
        AddEventHandlers();
        base.Initialize();
    }

    protected override void Uninitialize()
    {
        RemoveEventHandlers();
        // A dialog still open when the scope ends is hidden on the UI thread, because it belongs
        // to the page's visual tree.
        if (_dialog != null)
        {
            _uiThreadService.UpdateUIThread(() =>
            {
                _dialog.Hide();
            });
        }
        base.Uninitialize();
    }
    #endregion

    #region Event Handlers
    private void AddEventHandlers()
    {
        _bnrService.OnBackupCompletedWithBackupHistoryEvent += OnBackupCompletedWithBackupHistoryEvent;
        // Both events go to the same handler, which only marks the list stale; nothing reloads
        // until SetBackupFilesData is called again.
        _bnrService.OnAddBackupHistoryInFolderEvent += OnBackupCompletedWithBackupHistoryEvent;
    }

    private void RemoveEventHandlers()
    {
        _bnrService.OnBackupCompletedWithBackupHistoryEvent -= OnBackupCompletedWithBackupHistoryEvent;
        _bnrService.OnAddBackupHistoryInFolderEvent -= OnBackupCompletedWithBackupHistoryEvent;
    }
    #endregion

    /// <summary>
    /// Either rebuilds the list from the history file or keeps the current entries and refreshes
    /// only their selection and availability.
    /// </summary>
    public void SetBackupFilesData() 
    {
        if (NeedUpdateBackupFiles)
        {
            // The reload is queued as UI-thread work because it replaces and changes bound
            // collections. The stale flag is cleared right after the work is queued.
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                IsLoadingData = true;
                BackupFiles.Clear();
                GetBackuplistFromHistoryFile();
                IsLoadingData = false;
                // HasBackupFiles is worked out only after the load, because BackupFiles is
                // replaced inside GetBackuplistFromHistoryFile.
                if (BackupFiles.Count > 0)
                {
                    HasBackupFiles = true;
                }
                else
                {
                    HasBackupFiles = false;
                }
            });
            NeedUpdateBackupFiles = false;
        }
        else
        {
            // Without a reload, every selection is cleared and each entry is enabled only if its
            // folder still holds backupHistoryInfo.xml.
            foreach (var item in BackupFiles)
            {
                item.Selected = false;
                item.IsEnable = File.Exists(Path.Combine(item.BackupLocation, "backupHistoryInfo.xml"));
            }
        }
    }

    /// <summary>
    /// If the history file is missing, nothing is added, and the list stays empty because the
    /// caller has just cleared it. Any parse error stops the loop and is logged. Entries added
    /// before the error stay in the list, unsorted.
    /// </summary>
    private void GetBackuplistFromHistoryFile()
    {
        XMLPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Samsung\Smart Switch PC\BackupHistory\BackupHistory.xml";
        if (File.Exists(XMLPath))
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // CheckCharacters is off so that characters XML does not allow in text do not stop
                // the load.
                XmlReaderSettings settings = new XmlReaderSettings()
                {
                    NameTable = new NameTable(),
                    CheckCharacters = false
                };

                // The reader's parser context and the XPath queries share this manager, so the ns
                // prefix resolves the same way in both.
                XmlNamespaceManager nsManager = new XmlNamespaceManager(settings.NameTable);
                nsManager.AddNamespace("ns", "Kies.Common.Data");
                nsManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                XmlParserContext context = new XmlParserContext(null, nsManager, "", XmlSpace.Default);

                using (XmlReader reader = XmlReader.Create(XMLPath, settings, context))
                {
                    xDoc.Load(reader);

                    // Each BatchInfomationItem element (spelled as in the file) is one backup. A
                    // missing UserInputName, FileSize or FolderPath throws, which ends the whole
                    // load.
                    foreach (XmlNode node in xDoc.GetElementsByTagName("BatchInfomationItem"))
                    {
                        XmlNode bundleInfo = node.SelectSingleNode("ns:BundleInfo", nsManager);
                        string deviceName = bundleInfo.SelectSingleNode("ns:UserInputName", nsManager).InnerText;
                        // double.Parse uses the current culture to read the stored size.
                        double filesize = double.Parse(bundleInfo.SelectSingleNode("ns:FileSize", nsManager).InnerText);
                        string backupLocation = bundleInfo.SelectSingleNode("ns:FolderPath", nsManager).InnerText;
                        List<string> itemList = new List<string>();
                        foreach (XmlNode item in node.SelectNodes("ns:ItemsInfo/ns:BatchInformation", nsManager))
                        {
                            itemList.Add(item.SelectSingleNode("ns:Type", nsManager).InnerText);
                        }

                        string savedTime = bundleInfo.SelectSingleNode("ns:SavedTime", nsManager)?.InnerText;
                        // Keeps only the first 19 characters, the yyyy-MM-ddTHH:mm:ss part, so
                        // that extra text such as fractional seconds or an offset does not break
                        // the exact parse below.
                        if (savedTime is not null && savedTime.Length >= 19)
                        {
                            savedTime = savedTime.Substring(0, 19);
                        }
                        
                        // Only an EncBackupVersion of exactly "1.0" marks the backup as encrypted.
                        // A missing node or any other value gives BackupType.Normal.
                        string encBackupVersion = bundleInfo.SelectSingleNode("ns:EncBackupVersion", nsManager)?.InnerText;

                        BackupInfo backupInfo = new BackupInfo
                        {
                            DeviceName = deviceName,
                            FileSize = filesize,
                            DateTime = DateTime.ParseExact(savedTime, "yyyy'-'MM'-'dd'T'HH':'mm':'ss", null),
                            Type = encBackupVersion == "1.0" ? BackupType.Encrypt : BackupType.Normal,
                            BackupLocation = backupLocation,
                            ItemList = itemList,
                            IsLastItem = false,
                            Description = SizeInBytesToHumanReadableConverter.Convert(filesize) + ", " + deviceName
                        };
                        // A history entry whose folder no longer has backupHistoryInfo.xml is
                        // still listed, but it is disabled.
                        backupInfo.IsEnable = File.Exists(Path.Combine(backupLocation, "backupHistoryInfo.xml"));

                        // Store the backup files in the descending order of the backup date time.
                        BackupFiles.Insert(0, backupInfo);                        
                    }

                    // Sort BackupFiles by DateTime in DESCENDING order (most recent first)
                    BackupFiles = new ObservableCollection<BackupInfo>(BackupFiles.OrderByDescending(backupFile => backupFile.DateTime));

                    // After the descending sort the last entry is the oldest, and it is the one
                    // flagged IsLastItem.
                    if (BackupFiles.Count > 0) 
                    {
                        BackupFiles.LastOrDefault().IsLastItem = true;
                    }
                }
            }
            catch (Exception ex) 
            {
                Logger.Instance.LogMessage(ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Cancelling the picker leaves the current folder unchanged. A folder is accepted only if it
    /// has write permission and its path does not start with any cloud-sync folder returned by
    /// GetListFolder.
    /// </summary>
    public async Task ChangeBackupFolderLocationLink(XamlRoot root)
    {
        var folder = await CommonLogicsUtil.OpenFolderPicker();
        if (folder == null)
        {
            return;
        }

        var isOneDrive = CloudsSyncFoldersUtil.GetListFolder().Any(path => folder.Path.StartsWith(path));
        var hasPermission = CloudsSyncFoldersUtil.HasPermission(folder.Path);
        Logger.Instance.LogMessage($"Folder Path: {folder.Path}, isOneDrive: {isOneDrive}, hasPermission: {hasPermission}");

        // Both conditions are evaluated and logged, and the folder is accepted only when both
        // pass.
        if (!isOneDrive & hasPermission)
        {
            // The setter also copies the path into TempSelectedFolderPath, not into the saved
            // BackupFolderLocation.
            BackupFolderLocationLink = folder.Path;
        }
        else
        {
            // A rejected folder opens a notice with Retry and Cancel buttons. Retry (the primary
            // result) starts the picker flow again with the same root.
            CreateDialog(root);
            _dialog.Title = "MNU_Notice".GetLocalized();
            _dialog.Content = "MSG_CannotSaveInSelectedFolder".GetLocalized() + "\n" + "MSG_SelectAnotherFolder".GetLocalized();
            _dialog.Action1ButtonText = "MNU_MusicStoreRetry".GetLocalized();
            _dialog.Action2ButtonText = "FUS_MNU_Cancel".GetLocalized();
            OneUIContentDialogResult result = await _dialog.ShowAsync();
            // The dialog is released before the result is acted on, so a retry can create a new
            // one.
            ReleaseDialog();
            if (result == OneUIContentDialogResult.Primary)
            {
                ChangeBackupFolderLocationLink(root);
            }
        }
    }

    public void NavigateToPage(Type page, object parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    /// <summary>
    /// Shows a loading state while it works. It edits the history XML and deletes backup folders on
    /// a worker thread, then updates the bound list and notifies the services after the await.
    /// </summary>
    public async void DeleteBackupFile()
    {
        LoadingText = "MSG_DeletingBackupFiles".GetLocalized();
        IsLoadingData = true;
        // Takes a copy of the selected items, so selection changes during the background work do
        // not change what gets removed.
        var ToRemove = BackupFiles.Where(x => x.Selected).ToList();
        await Task.Run(() =>
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings()
                {
                    NameTable = new NameTable(),
                    CheckCharacters = false
                };

                XmlNamespaceManager nsManager = new XmlNamespaceManager(settings.NameTable);
                nsManager.AddNamespace("ns", "Kies.Common.Data");
                nsManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                XmlParserContext context = new XmlParserContext(null, nsManager, "", XmlSpace.Default);

                // Reads the path left by the last list load.
                using (XmlReader reader = XmlReader.Create(XMLPath, settings, context))
                {
                    xDoc.Load(reader);

                    foreach (var item in ToRemove)
                    {
                        // The element list is fetched again for each item. The inner loop stops at
                        // the first element whose FolderPath equals the item's BackupLocation,
                        // because that element has just been removed.
                        XmlNodeList batchNode = xDoc.GetElementsByTagName("BatchInfomationItem");
                        try
                        {
                            foreach (XmlNode node in batchNode)
                            {
                                if (node.SelectSingleNode("ns:BundleInfo", nsManager).SelectSingleNode("ns:FolderPath", nsManager).InnerText == item.BackupLocation)
                                {
                                    node.ParentNode.RemoveChild(node);
                                    // The history entry is removed even if the folder is already
                                    // gone. An existing folder is deleted together with everything
                                    // in it.
                                    if (Directory.Exists(item.BackupLocation))
                                    {
                                        Directory.Delete(item.BackupLocation, true);
                                        Task.Delay(1000);
                                    }
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error for one item is logged, and the loop goes on to the next
                            // item.
                            Logger.Instance.LogMessage(ex.StackTrace);
                        }
                    }
                }
                // Saving happens after the using block has closed the reader, so the file is no
                // longer open for reading when it is overwritten.
                xDoc.Save(XMLPath);
            }
            catch (Exception ex)
            {
                Logger.Instance.LogMessage(ex.StackTrace);
            }
        });

        // Every selected item leaves the bound list, whether or not its XML or disk removal
        // succeeded.
        foreach (var item in ToRemove)
        {
            BackupFiles.Remove(item);
        }

        if (BackupFiles.Count > 0)
        {
            // The new last entry is flagged, which covers the case where the old last entry was
            // deleted.
            BackupFiles[BackupFiles.Count - 1].IsLastItem = true;
        }
        else
        {
            HasBackupFiles = false;
            // With no backups left, the history file itself is deleted instead of being kept
            // empty.
            if (File.Exists(XMLPath))
            {
                File.Delete(XMLPath);
            }
        }

        // Passes the same removed list to the backup service and to any OnDeleteBackupFileEvent
        // subscribers.
        _bnrService.DeleteBackupFile(ToRemove);
        _etcService.OnDeleteBackupFileEvent?.Invoke(ToRemove);
        // Nothing is selected after removal, so this normally disables the delete button.
        RefreshCheckedItemsQuantity();
        IsLoadingData = false;
        LoadingText = string.Empty;
    }

    /// <summary>
    /// Enables the delete button when at least one listed backup is selected.
    /// </summary>
    public void RefreshCheckedItemsQuantity()
    {
        int qty = BackupFiles.Count((item) =>
        {
            return item.Selected == true;
        });

        IsEnableDeleteButton = qty > 0 ? true : false;
    }

    public void LoadSettingData()
    {
        // Refreshes the preference setting before CurrentSetting is read.
        _etcService.GetPreferenceSetting();

        // Picks the description from the flag combination. For example, EncryptBackup|EmailAccount
        // gives MSG_EncryptBackup2, a space, and then the email-account message. A value matching
        // none of the four cases leaves the previous description unchanged.
        switch (_preferenceInformation.CurrentSetting.EncryptedTextCase)
        {
            case (int)EncryptedText.EncryptBackup:
                EncryptedDescription = "MSG_EncryptBackup2".GetLocalized();
                break;
            case (int)(EncryptedText.EncryptBackup | EncryptedText.ExceptMulti):
                EncryptedDescription = "MSG_EncryptBackup2".GetLocalized() + "MSG_EncryptBackup3".GetLocalized();
                break;
            case (int)(EncryptedText.EncryptBackup | EncryptedText.EmailAccount):
                EncryptedDescription = "MSG_EncryptBackup2".GetLocalized() + " " + "MSG_BnREmailAccountIfEncryption".GetLocalized();
                break;
            case (int)(EncryptedText.EncryptBackup | EncryptedText.ExceptMulti | EncryptedText.EmailAccount):
                EncryptedDescription = "MSG_EncryptBackup2".GetLocalized() + "MSG_EncryptBackup3".GetLocalized() + " " + "MSG_BnREmailAccountIfEncryption".GetLocalized();
                break;
        }

        // Going through the setter also resets TempSelectedFolderPath to the saved location.
        BackupFolderLocationLink = _preferenceInformation.CurrentSetting.BackupFolderLocation;
        IsEnableEncrypted = GetDeviceStatus() == DeviceEvent.AllReady;
        // Encryption can only be set while a device is ready; otherwise it is shown unchecked
        // and dimmed. The setter writes false into the current setting.
        IsEncryptedChecked = IsEnableEncrypted ? _preferenceInformation.CurrentSetting.EncryptBackupData : false;
        EncryptOpacity = IsEnableEncrypted ? 1.0 : 0.5;
    }

    public DeviceEvent GetDeviceStatus()
    {
        return _deviceManager.GetDeviceStatus();
    }

    /// <summary>
    /// The event argument is ignored; the handler only marks the list for reload.
    /// </summary>
    private void OnBackupCompletedWithBackupHistoryEvent(object obj) 
    {
        NeedUpdateBackupFiles = true;
    }

    /// <summary>
    /// Shows a confirmation notice. Confirm (the primary result) starts DeleteBackupFile, and
    /// _dialog is cleared afterwards whatever the result.
    /// </summary>
    public async Task ShowPopupForDeleteBackupData(XamlRoot root)
    {
        CreateDialog(root);
        _dialog.Title = "MNU_Notice".GetLocalized();
        _dialog.Content = "MSG_WarningDeleteBackupFile".GetLocalized();
        _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
        _dialog.Action2ButtonText = "MNU_Cancel".GetLocalized();
        OneUIContentDialogResult result = await _dialog.ShowAsync();
        ReleaseDialog();
        if (result == OneUIContentDialogResult.Primary)
        {
            DeleteBackupFile();
        }
        _dialog = null;
    }

    #region Public Properties
    /// <summary>
    /// Bound to the folder shown on the page. Each change is copied into the temporary folder path
    /// of the current setting.
    /// </summary>
    public string BackupFolderLocationLink
    {
        get => _backupFolderLocationLink;
        set
        {
            SetProperty(ref _backupFolderLocationLink, value);
            _preferenceInformation.CurrentSetting.TempSelectedFolderPath = _backupFolderLocationLink;
        }
    }

    public ObservableCollection<BackupInfo> BackupFiles { get => _backupFiles; set => SetProperty(ref _backupFiles, value); }

    public string EncryptedNoticeText { get => _encryptedNoticeText; set => SetProperty(ref _encryptedNoticeText, value); }

    public string XMLPath { get => _XMLPath; set => SetProperty(ref _XMLPath, value); }

    public bool IsEnableDeleteButton { get => _isEnableDeleteButton; set => SetProperty(ref _isEnableDeleteButton, value); }

    public bool IsLoadingData { get => _isLoadingData; set => SetProperty(ref _isLoadingData, value); }

    public string LoadingText { get => _loadingText; set => SetProperty(ref _loadingText, value); }

    /// <summary>
    /// Each change, including the forced false from LoadSettingData, is copied into
    /// EncryptBackupData.
    /// </summary>
    public bool IsEncryptedChecked
    {
        get => _isEncryptedChecked;
        set 
        {
            SetProperty(ref _isEncryptedChecked, value);
            _preferenceInformation.CurrentSetting.EncryptBackupData = _isEncryptedChecked;
        }
    }

    public bool IsEnableEncrypted { get => _isEnableEncrypted; set => SetProperty(ref _isEnableEncrypted, value); }

    public double EncryptOpacity { get => _encryptOpacity; set => SetProperty(ref _encryptOpacity, value); }

    public bool HasBackupFiles { get => _hasBackupFiles; set => SetProperty(ref _hasBackupFiles, value); }

    public string EncryptedDescription { get => _encryptedDescription; set => SetProperty(ref _encryptedDescription, value); }

    /// <summary>
    /// Set by the backup-service events and cleared by SetBackupFilesData once a reload has been
    /// queued.
    /// </summary>
    public bool NeedUpdateBackupFiles { get => _needUpdateBackupFiles; set => SetProperty(ref _needUpdateBackupFiles, value); }
    #endregion
}
