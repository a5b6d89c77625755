/*
 * Drives the call and contacts backup detail page, which lists the backed-up item types and can
 * export the backed-up contacts to a CSV file. SaveToCSVFile runs on a background task: it asks
 * for a target file and, if the contact backup file exists, records the target and raises a saving
 * flag on the UI thread before asking the backup service to write the CSV. The service reports
 * back through OnSaveCSVFileEvent, which handles a result only while the flag is raised, then
 * clears it and either opens the target folder or shows a notice dialog. Every change to the flag
 * is published on the event aggregator. A device disconnect cancels the current cancellation
 * source, if one is set.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using Samsung.OneUI.WinUI.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Utils;
using SmartSwitchApp.Converters;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class CallAndContactsDetailPageViewModel : ScopedViewModel
{
    private readonly IBnRService _bnrService;
    private readonly IBackupResultInformations _backupResultInformations;
    private readonly INavigationService _navigationService;
    private readonly IUIThreadService _uiThreadService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IItemService _itemService;
    private readonly IDeviceManager _deviceManager;

    private ObservableCollection<ItemBackedUp> _itemBackedUpList;
    private string _contactEditDescription;
    private bool _isContactExist;
    /// <summary>
    /// Backing field for IsSavingCSV; write it through the property so the change is published.
    /// </summary>
    private bool _isSavingCSV;

    public CallAndContactsDetailPageViewModel(IBnRService bnrService,
        IBackupResultInformations backupResultInformations,
        INavigationService navigationService,
        IUIThreadService uiThreadService,
        IEventAggregator eventAggregator,
        IItemService itemService,
        IDeviceManager deviceManager)
    {
        _bnrService = bnrService;
        _backupResultInformations = backupResultInformations;
        _navigationService = navigationService;
        _uiThreadService = uiThreadService;
        _eventAggregator = eventAggregator;
        _itemService = itemService;
        _deviceManager = deviceManager;
        InitializeBase();
    }

    /// <summary>
    /// Subscriptions made here are removed in Uninitialize; setting IsSavingCSV to false also
    /// publishes an initial not-saving state.
    /// </summary>
    protected override void Initialize()
    {
        FileCSVPath = string.Empty;
        IsSavingCSV = false;
        ContactEditDescription = "MSG_BackupComplete_EditContact2".GetLocalized() + " " +
                                 "MSG_BackupComplete_EditContact3".GetLocalized();

        _bnrService.OnSaveCSVFileEvent += OnSaveCSVFileEvent;
        _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
    }

    protected override void Uninitialize()
    {
        // Any open dialog is hidden on the UI thread before the handlers are detached, so it does
        // not stay on screen after the page is torn down.
        if (_dialog is not null)
        {
            _uiThreadService.UpdateUIThread(() => _dialog?.Hide());
        }

        _bnrService.OnSaveCSVFileEvent -= OnSaveCSVFileEvent;
        _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
        base.Uninitialize();
    }

    /// <summary>
    /// Raised by the backup service when a CSV save finishes; result is true on success.
    /// </summary>
    private void OnSaveCSVFileEvent(bool result)
    {
        // The handler reads and changes page state and may show a dialog, so all of its work is
        // marshalled to the UI thread.
        _uiThreadService.UpdateUIThreadAsync(async () =>
        {
            // Results that arrive when SaveToCSVFile has not raised the flag, or after a result
            // was already handled, are ignored.
            if (IsSavingCSV == false)
            {
                return;
            }

            IsSavingCSV = false;

            // Success only opens a folder when a target path was recorded; a false result or an
            // empty path falls through to the notice dialog.
            if (result == true && string.IsNullOrEmpty(FileCSVPath) == false)
            {
                FolderHelper.OpenFolder(Path.GetDirectoryName(FileCSVPath));
            }
            else
            {
                CreateDialog(_xamlRoot);
                _dialog.Title = "MNU_Notice".GetLocalized();
                _dialog.Content = "MSG_InuseFile1".GetLocalized() + "\n" + "MSG_InuseFile2".GetLocalized();
                _dialog.Action1ButtonText = "MNU_SSPC_Close".GetLocalized();
                await _dialog.ShowAsync();
                // ShowAsync returns after the user closes the dialog, and only then is the dialog
                // released.
                ReleaseDialog();
            }
        });
    }

    /// <summary>
    /// Cancels the cancellation source used by the folder picker in SaveToCSVFile, if one is
    /// present.
    /// </summary>
    private void OnDeviceDisconnectedEvent()
    {
        _uiThreadService.UpdateUIThreadAsync(() => cancellationToken?.Cancel());
    }

    public ObservableCollection<ItemBackedUp> ItemBackedUpList
    {
        get => _itemBackedUpList;
        set => SetProperty(ref _itemBackedUpList, value);
    }

    public ObservableCollection<ItemBackedUp> GetItemBackedUpList()
    {
        var itemBackedUpList = new ObservableCollection<ItemBackedUp>();

        // Uses the indexer, not TryGetValue, so a missing CallContacts_Category entry throws
        // KeyNotFoundException.
        var succeededItemBackedUp =
            _backupResultInformations.SucceededItemsBackedUp[BnRCategory.CallContacts_Category];

        foreach (var item in succeededItemBackedUp)
        {
            var itemBackedUp = new ItemBackedUp();
            itemBackedUp.ItemType = (ItemType)item.itemType;

            // IsContactExist is updated only when a Contact entry is present; if there is none, it
            // keeps its earlier value, which starts as false.
            if (itemBackedUp.ItemType == ItemType.Contact)
            {
                // This is the same CONTACT\Contact.spbm path that SaveToCSVFile exports from, so
                // IsContactExist shows whether an export has a source file.
                string contactPath = Path.Combine(_itemService.GetSelectionData4Backup().BackupFolderPath,
                    @"CONTACT\Contact.spbm");
                IsContactExist = File.Exists(contactPath);
            }
            
            itemBackedUp.CountOfItem = item.nItemCount;
            itemBackedUp.SizeOfItem = item.fileSize;
            // The count format is localized again for each entry instead of being cached once.
            var countOfItem = string.Format(CultureInfo.CurrentCulture, "MNU_Count_Items".GetLocalized(), itemBackedUp.CountOfItem);
            var totalSizeOfItem = SizeInBytesToHumanReadableConverter.Convert(itemBackedUp.SizeOfItem);
            var bindableAttributeString = countOfItem + " / " + totalSizeOfItem;
            itemBackedUp.CountAndTotalSizeOfItem = bindableAttributeString;
            itemBackedUpList.Add(itemBackedUp);
        }

        // Ordering follows each type's position in ItemCategoryCallContacts; a type not in that
        // array gets index -1 and sorts first.
        itemBackedUpList = new ObservableCollection<ItemBackedUp>(
            itemBackedUpList.OrderBy(i => Array.IndexOf(ItemCategoryCallContacts, i.ItemType)));

        // The flag goes on the last row after sorting, so it follows display order.
        itemBackedUpList[^1].IsLastItem = true;

        return itemBackedUpList;
    }

    public string ContactEditDescription
    {
        get => _contactEditDescription;
        set => SetProperty(ref _contactEditDescription, value);
    }

    public bool IsContactExist
    {
        get => _isContactExist;
        set => SetProperty(ref _isContactExist, value);
    }

    public virtual void NavigateGoBack()
    {
        _navigationService.GoBack();
    }

    private string FileCSVPath { get; set; }

    /// <summary>
    /// The setter publishes a SavingCSVFileEvent on every assignment, even when the value has not
    /// changed, so subscribers always receive the current state.
    /// </summary>
    private bool IsSavingCSV
    {
        get => _isSavingCSV;
        set
        {
            _isSavingCSV = value;
            _eventAggregator.Publish(new SavingCSVFileEvent
            {
                IsSaving = _isSavingCSV,
            });
        }
    }

    private CancellationTokenSource cancellationToken { get; set; }

    /// <summary>
    /// Returns right away; the picker and the export run on a thread-pool task, and page state is
    /// changed only through the UI thread service.
    /// </summary>
    public void SaveToCSVFile()
    {
        Task.Run(async () =>
        {
            try
            {
                var folderPicker = await CommonLogicsUtil.OpenCSVFileSavePicker(cancellationToken);
                // A null result means no target file was chosen; the method returns without
                // raising IsSavingCSV, so a later save result is ignored.
                if (folderPicker == null) return;
                
                string contactPath = Path.Combine(_itemService.GetSelectionData4Backup().BackupFolderPath,
                    @"CONTACT\Contact.spbm");
                // The export goes ahead only when the contact backup file exists; otherwise the
                // missing path is logged and no save is started.
                if (File.Exists(contactPath))
                {
                    // The path and the flag are set on the UI thread because OnSaveCSVFileEvent
                    // reads them there; this call is not awaited, so SaveCSVFile starts without
                    // waiting for it.
                    _uiThreadService.UpdateUIThreadAsync(() =>
                    {
                        FileCSVPath = folderPicker.Path;
                        IsSavingCSV = true;
                    });

                    var nRStrRes = CommonLogicsUtil.GetCallNContactsStrResItemList();
                    // The resource item list is passed as an array together with its element
                    // count.
                    _bnrService.SaveCSVFile(contactPath, folderPicker.Path, nRStrRes.ToArray(), nRStrRes.Count);
                }
                else
                {
                    Logger.Instance.LogMessage("File backup is not exist: " + contactPath);
                }
            }
            catch (Exception)
            {
                // Any exception ends the task; a log line is written only when cancellation was
                // requested, which is what OnDeviceDisconnectedEvent does.
                if (cancellationToken?.IsCancellationRequested ?? false)
                {
                    Logger.Instance.LogMessage("Folder Picker force close");
                }
            }
            finally
            { 
                // Runs on every exit path, including the early return after the picker closes
                // without a choice.
                cancellationToken?.Dispose(); 
            }
        });
    }
}
