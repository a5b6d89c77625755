/*
 * Drives the restore-from-file page. It builds the picker's extension filter from the service's
 * comma-separated list, lets the user pick a backup file on a background task, and hands the path
 * to the backup/restore service. The service's load, CSV-check and CSV-save events come back
 * through handlers that are registered and removed in pairs. These handlers update the bound
 * properties on the UI thread, publish restore availability through the event aggregator, or
 * navigate to the CSV restore page. One cancellation token source is shared by both pickers, so a
 * device disconnect can close whichever picker is open.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.BnR;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Events;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Core.Utils;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreByFilePageViewModel : ScopedViewModel
    {
        // Base
        private readonly IBnRService _bnrService;
        private readonly IDeviceManager _deviceManager;
        private readonly IUIThreadService _uiThreadService;
        private readonly INavigationService _navigationService;
        private readonly IEventAggregator _eventAggregator;

        // Data
        private string SupportedFiles { get; set; }
        /// <summary>
        /// Extensions with a leading dot, built once in Initialize and added to the open picker's
        /// FileTypeFilter.
        /// </summary>
        private List<string> ListSupportedExtensions { get; set; }
        public ManualRestoreItem FileSelected
        {
            get => _fileSelected;
            private set => SetProperty(ref _fileSelected, value);
        }
        public string RestoreByFileNotice
        {
            get => _restoreByFileNotice;
            private set => SetProperty(ref _restoreByFileNotice, value);
        }
        public bool IsEnableSaveCSV
        {
            get => _isEnableSaveCSV;
            set => SetProperty(ref _isEnableSaveCSV, value);
        }
        /// <summary>
        /// Every assignment, even of an unchanged value, publishes SavingCSVFileEvent, so listeners
        /// learn when a CSV save starts and ends. OnSaveCSVFileEvent also reads it to drop results
        /// that no save started here.
        /// </summary>
        private bool IsSavingCSV
        {
            get => _isSavingCSV;
            set
            {
                _isSavingCSV = value;
                _eventAggregator.Publish(new SavingCSVFileEvent { IsSaving = _isSavingCSV });
            }
        }

        // Data - Member
        private ManualRestoreItem _fileSelected = null;
        private string _restoreByFileNotice = null;
        private bool _isEnableSaveCSV = false;
        private bool _isSavingCSV = false;
        /// <summary>
        /// Destination chosen in the save picker; its folder is opened when the save succeeds.
        /// </summary>
        private string FileCSVPath = string.Empty;
        /// <summary>
        /// Full path of the last picked file, kept so the CSV check's success case can pass it on.
        /// </summary>
        private string FilePickedPath = string.Empty;
        /// <summary>
        /// Shared by both pickers: each pick disposes and replaces it, and a device disconnect
        /// cancels it.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationToken { get; set; }

        //////////////////////////////////////////////////////////////////////////////////////////
        // Public methods
        //////////////////////////////////////////////////////////////////////////////////////////
        public RestoreByFilePageViewModel(
            IBnRService bnrService,
            IDeviceManager deviceManager,
            IUIThreadService uiThreadService,
            INavigationService navigationService,
            IEventAggregator eventAggregator)
        {
            _bnrService = bnrService;
            _deviceManager = deviceManager;
            _uiThreadService = uiThreadService;
            _navigationService = navigationService;
            _eventAggregator = eventAggregator;
            InitializeBase();
        }

        protected override void Initialize()
        {
            SupportedFiles = _bnrService.LoadSupportFiles4FindFile();
            ListSupportedExtensions = new List<string>();
            FileCSVPath = string.Empty;
            IsSavingCSV = false;

            // Each comma-separated entry is trimmed and given a dot, so a list "a, b" yields ".a"
            // and ".b".
            foreach (var item in SupportedFiles.Split(','))
            {
                ListSupportedExtensions.Add("." + item.Trim());
            }

            // InitView comes last because its notice text includes SupportedFiles.
            InitView();
        }

        protected override void RegisterHandlers()
        {
            _deviceManager.OnDeviceDisconnectedEvent += OnDeviceDisconnectedEvent;
            _bnrService.OnLoadManualFileInfoEvent += OnLoadManualFileInfoEvent;
            _bnrService.OnLoadCSVFile += OnLoadCSVFileEvent;
            _bnrService.OnSaveCSVFileEvent += OnSaveCSVFileEvent;
        }

        protected override void UnregisterHandlers()
        {
            _deviceManager.OnDeviceDisconnectedEvent -= OnDeviceDisconnectedEvent;
            _bnrService.OnLoadManualFileInfoEvent -= OnLoadManualFileInfoEvent;
            _bnrService.OnLoadCSVFile -= OnLoadCSVFileEvent;
            _bnrService.OnSaveCSVFileEvent -= OnSaveCSVFileEvent;
        }

        public void NavigateToPage(Type page)
        {
            _navigationService.NavigateToType(page);
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        // private methods
        //////////////////////////////////////////////////////////////////////////////////////////
        private void InitView()
        {
            // Keeps FileSelected non-null, since SaveToCSVFile reads its Path without a null
            // check.
            FileSelected = new ManualRestoreItem();
            IsEnableSaveCSV = false;
            RestoreByFileNotice = "MSG_RestorationDescription4".GetLocalized() + "\n\n" +
                string.Format("MNU_FileFormat1".GetLocalized(), SupportedFiles);
            // Restore stays unavailable until a file has been loaded.
            _eventAggregator.Publish(new RestoreAvailableEvent { IsAvailable = false, IsRestoreCSV = false });
        }

        /// <summary>
        /// True resets the page to its empty state. False only republishes availability, which is
        /// true when the selected item has a non-empty path.
        /// </summary>
        public void ResetUI(bool bVal)
        {
            if (bVal)
            {
                InitView();
            }
            else
            {
                bool bIsAvailable = false;

                if (FileSelected?.Path != null && FileSelected.Path != "")
                {
                    bIsAvailable = true;
                }

                _eventAggregator.Publish(new RestoreAvailableEvent { IsAvailable = bIsAvailable, IsRestoreCSV = false });
            }
        }

        public void OnLoadManualFileInfoEvent(object obj)
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                // Payloads of any other type are ignored.
                if (obj is ManualRestoreItem _fileSelected)
                {
                    FileSelected = _fileSelected;
                    // CSV export is offered only for contact backups.
                    IsEnableSaveCSV = _fileSelected.ItemType == BnRTypes.ItemType.Contact;
                    RestoreByFileNotice = string.Empty;
                    _eventAggregator.Publish(new RestoreAvailableEvent { IsAvailable = true, IsRestoreCSV = false });
                }
            });
        }

        /// <summary>
        /// The engine reports on its own thread, so each invalid case shows its dialog through the
        /// UI thread service and releases it after it closes.
        /// </summary>
        private void OnLoadCSVFileEvent(BnRCSVFileInfo fileInfo)
        {
            // A status without a case here does nothing.
            switch (fileInfo.csvFileInfo)
            {
                case BnRCSVFileInfo.CSVFielInfo.Success:
                    // The picked file's path is copied into the info so the CSV restore page knows
                    // which file to read.
                    fileInfo.filePath = FilePickedPath;
                    _navigationService.NavigateToType(typeof(Views.Restore.RestoreByCSVFilePage), fileInfo);
                    break;

                case BnRCSVFileInfo.CSVFielInfo.FailByInvalid:
                    _uiThreadService.UpdateUIThreadAsync(async () =>
                    {
                        CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Dynamic);
                        _dialog.Title = "MNU_Notice".GetLocalized();
                        _dialog.Content = "MSG_WrongCSVFileFormat".GetLocalized();
                        _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
                        await _dialog.ShowAsync();
                        ReleaseDialog();
                    });
                    break;

                case BnRCSVFileInfo.CSVFielInfo.FailByAnotherProgram:
                    _uiThreadService.UpdateUIThreadAsync(async () =>
                    {
                        CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Dynamic);
                        _dialog.Title = "MNU_Notice".GetLocalized();
                        _dialog.Content = $"{"MSG_InuseFile1".GetLocalized()} {"MSG_InuseFile2".GetLocalized()}";
                        _dialog.Action1ButtonText = "FUS_MNU_Confirm".GetLocalized();
                        await _dialog.ShowAsync();
                        ReleaseDialog();
                    });
                    break;
            }
        }

        /// <summary>
        /// Hiding the dialog and cancelling the token makes a pending picker's awaited task throw.
        /// The picker methods catch that and log the forced close.
        /// </summary>
        private void OnDeviceDisconnectedEvent()
        {
            _uiThreadService.UpdateUIThreadAsync(() =>
            {
                _dialog?.Hide();
                cancellationToken?.Cancel();
            });
        }

        public void ChangeBackupFolderLocationLink()
        {
            // Runs on a thread-pool task so that awaiting the picker does not block the caller.
            Task.Run(async () =>
            {
                try
                {
                    // Desktop WinUI pickers must be bound to a window handle before use, so the
                    // main window is cast to AppShell to get one.
                    IntPtr hwnd = WinRT.Interop.WindowNative.GetWindowHandle((App.Current.GetMainWindow() as AppShell));
                    Windows.Storage.Pickers.FileOpenPicker openPicker = new();

                    WinRT.Interop.InitializeWithWindow.Initialize(openPicker, hwnd);

                    foreach (var extension in ListSupportedExtensions)
                    {
                        openPicker.FileTypeFilter.Add(extension);
                    }

                    // The previous source is disposed before being replaced; this method does not
                    // null it afterwards.
                    cancellationToken?.Dispose();
                    cancellationToken = new();
                    var file = await openPicker.PickSingleFileAsync().AsTask(cancellationToken.Token);

                    // Null means the user dismissed the picker, and nothing changes then.
                    if (file != null)
                    {
                        _uiThreadService.UpdateUIThreadAsync(() =>
                        {
                            // A new item holding only the picked path replaces the current
                            // selection on the UI thread.
                            FileSelected = new ManualRestoreItem { Path = file.Path };
                        });
                        FilePickedPath = file.Path;
                        _bnrService.LoadManualFileInfo(file.Path);
                    }
                }
                catch (Exception)
                {
                    // Every exception is swallowed; only a cancelled pick is logged.
                    if (cancellationToken?.IsCancellationRequested == true)
                    {
                        Logger.Instance.LogMessage("Folder Picker force close");
                    }
                }
            });
        }

        private void OnSaveCSVFileEvent(bool result)
        {
            _uiThreadService.UpdateUIThreadAsync(async () =>
            {
                // A result arriving when no save was started here is dropped.
                if (!IsSavingCSV)
                    return;

                // Clearing the flag first means a repeated result for the same save is ignored.
                // The setter also publishes that the save has ended.
                IsSavingCSV = false;
                // A failure, or a success with no recorded destination, shows the file-in-use
                // notice instead.
                if (result && !string.IsNullOrEmpty(FileCSVPath))
                {
                    FolderHelper.OpenFolder(Path.GetDirectoryName(FileCSVPath));
                }
                else
                {
                    CreateDialog(_xamlRoot, Samsung.OneUI.WinUI.Controls.DialogWidthSizeEnum.Dynamic);
                    _dialog.Title = "MNU_Notice".GetLocalized();
                    _dialog.Content = $"{"MSG_InuseFile1".GetLocalized()} {"MSG_InuseFile2".GetLocalized()}";
                    _dialog.Action1ButtonText = "MNU_SSPC_Close".GetLocalized();
                    await _dialog.ShowAsync();
                    ReleaseDialog();
                }
            });
        }

        public void SaveToCSVFile()
        {
            // Precondition: a file must be loaded. With the empty item from InitView the path is
            // empty, so the method only logs and returns.
            if (FileSelected.Path == null || FileSelected.Path == "")
            {
                Logger.Instance.LogMessage("File path is empty");
                return;
            }

            Task.Run(async () =>
            {
                try
                {

                    cancellationToken?.Dispose();
                    cancellationToken = new();
                    // The returned file is null when the save picker is dismissed, and the method
                    // then returns through the finally block.
                    var file = await CommonLogicsUtil.OpenCSVFileSavePicker(cancellationToken);
                    if (file == null)
                    { return; }

                    // Path is joined with Name here, so Path is treated as the folder. For
                    // example, folder C:\b and name x give C:\b\x.
                    var strOriginFile = Path.Combine(FileSelected.Path, FileSelected.Name);
                    if (File.Exists(strOriginFile))
                    {
                        _uiThreadService.UpdateUIThreadAsync(() =>
                        {
                            // The flag and destination are set through the UI thread because
                            // OnSaveCSVFileEvent reads them there.
                            IsSavingCSV = true;
                            FileCSVPath = file.Path;
                        });
                        // The string-resource list is passed as an array together with its count.
                        List<StrResItem> strResItem = CommonLogicsUtil.GetCallNContactsStrResItemList();
                        _bnrService.SaveCSVFile(strOriginFile, file.Path, strResItem.ToArray(), strResItem.Count);

                    }
                    else
                    {
                        Logger.Instance.LogMessage("File backup is not exist: " + strOriginFile);
                    }
                }
                catch (Exception)
                {
                    if (cancellationToken?.IsCancellationRequested == true)
                    {
                        Logger.Instance.LogMessage("Folder Picker force close");
                    }
                }
                finally
                {
                    // The source is released and cleared once the save attempt finishes, so a
                    // later disconnect has nothing to cancel here.
                    cancellationToken?.Dispose();
                    cancellationToken = null;
                }
            });
        }
    }
}
