/*
 * Shows one multimedia category's backed-up folders and files on a restore screen, tracks which
 * files the user selects, and creates thumbnails for the files currently in view. FillContent
 * loads the folders for the category, starts a background thumbnail loop (except for the home
 * screen category) and selects the first folder. UpdateScrollViewer then hooks the grid's
 * ScrollViewer, so scrolling, resizing or switching folders recomputes the visible range and
 * replaces the shared thumbnail queue. The loop takes up to five files from that queue per batch
 * and waits for each CreateThumbnail call to signal its AutoResetEvent before it takes the next
 * batch. Selection changes go through UpdateCountSizeLabel, which refreshes the bound labels and
 * publishes a per-category selection event, while OnPageUnloaded or Uninitialize clears the flag
 * that the loop and pending thumbnail writes poll.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Samsung.OneUI.WinUI.Utils.Extensions;

using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Converters;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Multimedia;

namespace SmartSwitchApp.Models.Restore
{
    /// <summary>
    /// Abstract base for restore views of a single multimedia category. The category passed to the
    /// constructor picks which entry of the backup's multimedia map is shown and whether thumbnails
    /// are produced.
    /// </summary>
    public abstract class RestoreMultimeidaViewModelBase : ScopedViewModel
    {
        protected readonly Services.Interfaces.IUIThreadService _uiThreadService;
        protected readonly Services.Interfaces.INavigationService _navigationService;
        protected readonly Services.Interfaces.IEventAggregator _eventAggregator;
        /// <summary>
        /// Used as the key into BackupDataItem.Multimedia and also changes behaviour:
        /// Audio_Category gets a shorter item height, and HomeScreen_Category skips thumbnail work.
        /// </summary>
        protected readonly Core.Models.BnRTypes.BnRCategory _nCategory;

        /// <summary>
        /// Name that ScrollViewer_SizeChanged uses with FindParent to locate the owning list again.
        /// UpdateScrollViewer either gives this default to an unnamed list or adopts the list's own
        /// name.
        /// </summary>
        private string ParentName { get; set; } = "MultimediaListViewBase";
        /// <summary>
        /// Starting cell size in pixels for the visible-range math, used until
        /// OnScrollViewerChanged reads the actual size of a realized container.
        /// </summary>
        const int WIDTH_OF_ITEM_IMAGE_OR_VIDEO = 93;
        const int HEIGHT_OF_ITEM_IMAGE_OR_VIDEO = 87;
        const int HEIGHT_OF_ITEM_AUDIO = 60;
        /// <summary>
        /// Files waiting for thumbnails. It is swapped, cleared and dequeued from background tasks,
        /// so each of those steps takes _lockObject.
        /// </summary>
        private Queue<MultimediaFile> thumbnailQueue { get; set; }

        /// <summary>
        /// Guards every swap, clear and dequeue of thumbnailQueue.
        /// </summary>
        static object _lockObject;
        /// <summary>
        /// Polled by the thumbnail loop and after each await in CreateThumbnail. Setting it to
        /// false ends the loop after its current batch and makes in-progress writes return at their
        /// next check.
        /// </summary>
        private bool IsThreadRunning { get; set; } = false;

        public RestoreMultimeidaViewModelBase(
            Services.Interfaces.IUIThreadService uiThreadService,
            Services.Interfaces.INavigationService navigationService,
            Services.Interfaces.IEventAggregator eventAggregator,
            Core.Models.BnRTypes.BnRCategory category)
        {
            _uiThreadService = uiThreadService;
            _navigationService = navigationService;

            _eventAggregator = eventAggregator;

            _nCategory = category;

            _lockObject = new object();

            thumbnailQueue = new Queue<MultimediaFile>();

            ItemActualWidth = WIDTH_OF_ITEM_IMAGE_OR_VIDEO;
            ItemActualHeight = _nCategory == Core.Models.BnRTypes.BnRCategory.Audio_Category ? HEIGHT_OF_ITEM_AUDIO : HEIGHT_OF_ITEM_IMAGE_OR_VIDEO;
        }

        #region BindableObjectAbstractMehtod
        protected override void Initialize()
        {
            base.Initialize();
        }
        protected override void Uninitialize()
        {
            base.Uninitialize();
            // Clears the loop flag and empties the queue once the base teardown has run, so no
            // further thumbnails are requested.
            MakeThumbnailStop();
        }

        #endregion

        #region Common

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        /// <summary>
        /// Expects a BackupDataItem whose Multimedia map has an entry for this category. Any other
        /// input, a missing entry or an empty folder list returns early and leaves the bound state
        /// unchanged.
        /// </summary>
        public void FillContent(object data)
        {
            if (data is not BackupDataItem backupData)
            {
                return;
            }

            if (backupData.Multimedia?.ContainsKey(_nCategory) != true)
            {
                return;
            }

            _backupMultiMediaInfo = backupData.Multimedia[_nCategory];

            ObservableCollection<MultimediaFolder> folders = _backupMultiMediaInfo?.Folders ?? new ObservableCollection<MultimediaFolder>();
            if (folders.Count == 0)
            {
                return;
            }

            // The home screen category (widgets) gets no thumbnails.
            if (_nCategory != Core.Models.BnRTypes.BnRCategory.HomeScreen_Category)
            {
                // The loop starts before any folder is assigned and keeps polling until
                // SetItemsToRequestThumbnail fills the queue.
                MakeThumbnailStart();
            }

            // Folders are sorted by localized name, case-insensitively, and the raw name is used
            // when no localized string comes back. For example, names "b" and "A" end up in the
            // order "A", "b".
            MultimediaFolders = new ObservableCollection<MultimediaFolder>(folders
                                                                .OrderBy(f =>
                                                                {
                                                                    string name = f.Name.GetLocalized();
                                                                    if (string.IsNullOrEmpty(name))
                                                                    {
                                                                        name = f.Name;
                                                                    }
                                                                    return name;
                                                                }, System.StringComparer.OrdinalIgnoreCase));

            // folders is non-empty at this point, so First cannot throw. The property setter also
            // queues thumbnails for this folder, except for the home screen category.
            SelectedMultimediaFolder = MultimediaFolders.First();
            SelectedMultimediaFolder.IsSelected = true;

            UpdateCountSizeLabel();

            // The original-quality option is taken from the backup info only when at least one
            // selected file has an original. With none it is forced off, and the setter writes
            // that value back to _backupMultiMediaInfo.
            OriginalSelected = SelectedOriginalItemsCount > 0 && _backupMultiMediaInfo?.OriginalSelected == true;
        }

        /// <summary>
        /// Copies the current IsSelectAllChecked value onto each folder and each of its files, then
        /// has each folder recount its selected files. It does not refresh the labels through
        /// UpdateCountSizeLabel.
        /// </summary>
        public void SelectAll()
        {
            bool selected = IsSelectAllChecked;

            foreach (MultimediaFolder folder in MultimediaFolders.OrEmptyIfNull<MultimediaFolder>())
            {
                folder.Selected = selected;
                // A folder whose Files is null is skipped. The ToList snapshot is what allows
                // ForEach to be used.
                folder.Files?.ToList().ForEach(file =>
                {
                    file.Selected = selected;
                });
                folder.RefreshQuantityFilesSelected();
            }
        }
        /// <summary>
        /// Sets every file in the folder to bChecked and leaves the folder's own Selected flag to
        /// the caller. Files must not be null here.
        /// </summary>
        public void FolderSelectedStatus(MultimediaFolder folder, bool bChecked)
        {
            folder.Files.ToList().ForEach(file =>
            {
                file.Selected = bChecked;
            });

            folder.RefreshQuantityFilesSelected();
        }

        /// <summary>
        /// Recomputes every selection label from the files' Selected flags. When MultimediaFolders
        /// is null, the count and size become 0 and IsSelectAllChecked becomes false. For example,
        /// folders with 3 of 3 and 2 of 4 files selected give a count of 5, and select-all is off
        /// because one file is unselected.
        /// </summary>
        public void UpdateCountSizeLabel()
        {
            int selectedCount = MultimediaFolders?.Sum(s => s.Files.Where(wh => wh.Selected).Count()) ?? 0;
            SelectedItemsCount = string.Format("MSG_Selected".GetLocalized(), selectedCount);
            SelectedSize = MultimediaFolders?.Sum(s => s.Files.Where(wh => wh.Selected).Sum(s2 => s2.FileSize)) ?? 0;
            IsSelectAllChecked = !(MultimediaFolders?.Any(wh => wh.Files.Any(wh2 => !wh2.Selected)) ?? true);

            // A file counts as having an original when FileInfo.OriginHash is not empty. This
            // total adds OriginSize rather than FileSize and is turned into display text by the
            // converter.
            SelectedOriginalItemsCount = MultimediaFolders?.Sum(s => s.Files.Where(wh => wh.Selected && wh.FileInfo.OriginHash != string.Empty).Count()) ?? 0;
            TotalOriginalSelectedFiles = SizeInBytesToHumanReadableConverter.Convert(MultimediaFolders?.Sum(s => s.Files.Where(wh => wh.Selected && wh.FileInfo.OriginHash != string.Empty).Sum(s2 => s2.FileInfo.OriginSize)) ?? 0);

            OriginalFileDescription = string.Format("MSG_SelectOriginalFileNotice".GetLocalized(), SelectedOriginalItemsCount.ToString(), TotalOriginalSelectedFiles);

            // Publishing runs on a thread-pool task that is not awaited, so the caller does not
            // wait on subscribers. The cast to ulong drops any fractional part of SelectedSize.
            Task.Run(() => 
            {
                var categoryEvent = new SmartSwitchApp.Events.RestoreItemSelectionEvent
                {
                    Category = (int)_nCategory,
                    IsSelected = selectedCount > 0,
                    SizeOfCategory = (ulong)SelectedSize,
                    CountOfCategory = selectedCount
                };

                return _eventAggregator.Publish(categoryEvent);
            });
        }

        /// <summary>
        /// Reads the viewport on the calling thread and then swaps the queue on a background task.
        /// An empty result keeps the previous queue, so files already queued are still processed.
        /// </summary>
        public void SetItemsToRequestThumbnail()
        {
            // set items to request thumbnail; the viewport is read on the calling (UI) thread
            var items = CalculateItemsToRequestThumbnail();
            Task.Run(() =>
            {
                // renew thumbnail queue
                if (items?.Count > 0)
                {
                    lock (_lockObject)
                    {
                        thumbnailQueue = new Queue<MultimediaFile>(items);
                    }
                }
            });
        }

        /// <summary>
        /// Maps the scroll position to a slice of the selected folder's files by counting grid
        /// rows, using the header height and the item cell size.
        /// </summary>
        private List<MultimediaFile> CalculateItemsToRequestThumbnail()
        {
            // Without a hooked ScrollViewer there is no visible range, so an empty list is
            // returned.
            if (ScrollViewerOfGridView == null)
            {
                return new List<MultimediaFile>();
            }

            // left height of header should be banlance
            double reslstHeaderHeight = Math.Max(HeightOfHeaderGridView - ScrollViewerOfGridView.VerticalOffset, 0);

            // height of scroll
            double heightOfScroller = Math.Max(ScrollViewerOfGridView.VerticalOffset - HeightOfHeaderGridView, 0);

            // visible Height
            double visibleHeight = ScrollViewerOfGridView.ViewportHeight - reslstHeaderHeight;

            // Items per row is the viewport width minus 8, divided by the item width. The first
            // and last rows add 0.3 and 0.8 before truncation. For example, with width 380, items
            // 93x87, header 100, offset 300 and viewport height 500: 4 per row, 200 scrolled, 500
            // visible, begin (int)2.60=2 and end (int)8.85=8.
            int lineCountInGridView = (int)((ScrollViewerOfGridView.ViewportWidth - 8) / ItemActualWidth);
            int lineIndexBegin = (int)(heightOfScroller / ItemActualHeight + 0.3);
            int lineIndexEnd = (int)((heightOfScroller + visibleHeight) / ItemActualHeight + 0.8);

            // Continuing the example, the slice starts at 8 and holds 24 files. Files already
            // loaded are filtered out, so the result can be shorter than nCount.
            int nBegin = lineIndexBegin * lineCountInGridView;
            int nCount = (lineIndexEnd - lineIndexBegin) * lineCountInGridView;

            // get items to request thumbnail
            return SelectedMultimediaFolder?.Files?.Skip(nBegin)
                                                .Take(nCount)
                                                .Where(wh => wh.IsLoaded == false)
                                                .ToList() ?? new List<MultimediaFile>();
        }

        private void ClearQueue()
        {
            lock (_lockObject)
            {
                thumbnailQueue?.Clear();
            }
        }
        /// <summary>
        /// The flag is cleared before the queue is emptied, so the loop stops after its current
        /// batch and CreateThumbnail returns at its next check.
        /// </summary>
        private void MakeThumbnailStop()
        {
            IsThreadRunning = false;

            ClearQueue();
        }

        /// <summary>
        /// Clears stale entries, raises the flag, then runs a thread-pool loop that polls the queue
        /// until the flag is cleared.
        /// </summary>
        private void MakeThumbnailStart()
        {
            ClearQueue();

            IsThreadRunning = true;

            Task.Run(() =>
            {
                while (IsThreadRunning)
                {
                    // Count is checked without the lock as a quick test; the lock is taken only to
                    // dequeue.
                    if (thumbnailQueue?.Count > 0) // request thumbnail
                    {
                        List<Task> listTask = new List<Task>();
                        lock (_lockObject)
                        {
                            int i = 0;
                            // A batch dequeues at most five entries. Entries whose source file no
                            // longer exists still count toward the five and are dropped.
                            while (i < 5 && thumbnailQueue?.Count > 0)
                            {
                                MultimediaFile item = thumbnailQueue?.Dequeue();

                                if (File.Exists(item.FileInfo.FilePath))
                                {
                                    // CreateThumbnail is async void and cannot be awaited, so each
                                    // task blocks on the event until it is signalled. The using
                                    // disposes the event once WaitOne returns.
                                    Task task = new Task(() =>
                                    {
                                        using AutoResetEvent autoResetEvent = new AutoResetEvent(false);
                                        CreateThumbnail(item, autoResetEvent);

                                        // waiting for signal
                                        autoResetEvent.WaitOne();
                                    });

                                    task.Start();
                                    listTask.Add(task);
                                }

                                i++;
                            }
                        }

                        if (listTask.Count > 0)
                        {
                            // Waits for the whole batch before dequeuing more, so this loop never
                            // has more than five thumbnails in progress at once.
                            Task.WaitAll(listTask.ToArray());
                        }

                        // After each batch, the selected folder's cover image is refreshed on the
                        // UI thread if that folder reports itself loaded.
                        _uiThreadService.UpdateUIThreadAsync(() =>
                        {
                            if (SelectedMultimediaFolder?.IsLoaded ?? false)
                            {
                                SelectedMultimediaFolder?.RefeshCoverImage();
                            }
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Writes a single-item thumbnail, requested at 96 pixels, of the source file to its
        /// ThumbnailPath. Every exit sets autoResetEvent, either in this early return or in the
        /// finally block, so the waiting task is released even when an exception is thrown and
        /// swallowed.
        /// </summary>
        private async void CreateThumbnail(MultimediaFile multimediaFile, AutoResetEvent autoResetEvent)
        {
            if (multimediaFile.IsLoaded)
            {
                autoResetEvent.Set();
                return;
            }

            string thumbnailPath = multimediaFile.ThumbnailPath;

            try
            {
                // An existing thumbnail file is not created again. The finally block still
                // refreshes the cover image and signals.
                if (File.Exists(thumbnailPath))
                {
                    return;
                }

                string folderName = Path.GetDirectoryName(thumbnailPath);
                string fileName = Path.GetFileName(thumbnailPath);

                var thumbnailMode = Windows.Storage.FileProperties.ThumbnailMode.SingleItem;

                var sFile = await Windows.Storage.StorageFile.GetFileFromPathAsync(multimediaFile.FileInfo.FilePath);
                if (sFile == null)
                {
                    sFile = null;
                }

                var storageFile = sFile;
                // The flag is checked again after each await, so a stopped page stops creating
                // files soon after.
                if (!IsThreadRunning)
                {
                    return;
                }

                var st = await storageFile?.GetThumbnailAsync(thumbnailMode, 96, Windows.Storage.FileProperties.ThumbnailOptions.UseCurrentScale);
                var sIT = st;
                if (sIT == null)
                {
                    sIT = null;
                }

                var thumbnail = sIT;

                // A result of type Icon is a file-type icon rather than an image of the content,
                // so nothing is saved for it.
                if (!IsThreadRunning || thumbnail == null || thumbnail.Type == Windows.Storage.FileProperties.ThumbnailType.Icon)
                {
                    return;
                }

                var sSF = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(folderName);
                if (sSF == null)
                {
                    sSF = null;
                }

                var storageFolder = sSF;
                if (!IsThreadRunning)
                {
                    return;
                }

                // ReplaceExisting overwrites any file with the same name that appeared after the
                // existence check above.
                var sF = await storageFolder?.CreateFileAsync(fileName, Windows.Storage.CreationCollisionOption.ReplaceExisting);
                if (sF == null)
                {
                    sF = null;
                }

                var saveFile = sF;
                if (!IsThreadRunning || saveFile == null)
                {
                    return;
                }

                // The buffer is sized to the full thumbnail stream so that one ReadAsync call can
                // fill it.
                var buffer = new Windows.Storage.Streams.Buffer(Convert.ToUInt32(thumbnail.Size));
                var sB = await thumbnail.ReadAsync(buffer, buffer.Capacity, Windows.Storage.Streams.InputStreamOptions.None);
                if (sB == null)
                {
                    sB = null;
                }

                var result = sB;

                if (!IsThreadRunning)
                {
                    return;
                }

                // The output stream is disposed by the using, including when the flag check below
                // returns early.
                using (var sOS = await saveFile.OpenAsync(Windows.Storage.FileAccessMode.ReadWrite))
                {
                    if (!IsThreadRunning)
                    {
                        return;
                    }

                    ulong writeSize = await sOS?.WriteAsync(result);
                }
            }
            catch
            {

            }
            finally
            {
                // Runs on every path after the IsLoaded check. The cover image is refreshed only
                // if a thumbnail file exists at that moment.
                _uiThreadService.UpdateUIThreadAsync(() =>
                {
                    if (File.Exists(thumbnailPath))
                    {
                        multimediaFile.RefeshCoverImage();
                    }
                });

                // signal
                autoResetEvent.Set();
            }
        }
        #endregion

        #region Controls Event

        /// <summary>
        /// Clears the folder selection and data references, stops thumbnail work, and detaches the
        /// ScrollViewer handlers. After this, UpdateScrollViewer must run again before
        /// visible-range requests resume.
        /// </summary>
        public void OnPageUnloaded()
        {
            if (SelectedMultimediaFolder != null)
            {
                SelectedMultimediaFolder.IsSelected = false;
                SelectedMultimediaFolder = null;
            }

            MultimediaFolders = null;
            _backupMultiMediaInfo = null;

            if (_nCategory != Core.Models.BnRTypes.BnRCategory.HomeScreen_Category)
            {
                MakeThumbnailStop();
            }

            if (ScrollViewerOfGridView != null)
            {
                ScrollViewerOfGridView.ViewChanged -= ScrollViewer_ViewChanged;
                ScrollViewerOfGridView.SizeChanged -= ScrollViewer_SizeChanged;

                ScrollViewerOfGridView = null;
            }

        }

        /// <summary>
        /// sender is the first item container. Its actual size replaces the cell size used by the
        /// range math. When it is not a FrameworkElement, for example null when no container is
        /// realized, the previous size is kept.
        /// </summary>
        private void OnScrollViewerChanged(object sender)
        {
            if (sender is FrameworkElement containerControl)
            {
                ItemActualWidth = containerControl.ActualWidth;
                ItemActualHeight = containerControl.ActualHeight;
            }

            SetItemsToRequestThumbnail();
        }

        /// <summary>
        /// Only a ListViewBase is handled; any other sender is ignored. It records the header
        /// height, keeps the list's ScrollViewer, sizes items from the first container and requests
        /// thumbnails, then subscribes to scroll and size changes.
        /// </summary>
        public void UpdateScrollViewer(object sender)
        {
            // find scroll viewer
            if (sender is ListViewBase listViewBase)
            {
                // update height of  element before scroll viewer
                if (listViewBase.Header is FrameworkElement elementHeader)
                {
                    HeightOfHeaderGridView = elementHeader.ActualHeight;
                }

                // find scrollViewer
                ScrollViewer scrollViewer = listViewBase.GetScrollViewer();
                if (scrollViewer != null)
                {
                    // save scroll viewer
                    ScrollViewerOfGridView = scrollViewer;

                    // initialize thumbnail generating
                    OnScrollViewerChanged(listViewBase.ContainerFromIndex(0));

                    // set event
                    ScrollViewerOfGridView.ViewChanged += ScrollViewer_ViewChanged;
                    ScrollViewerOfGridView.SizeChanged += ScrollViewer_SizeChanged;


                    // save parent name
                    if(String.IsNullOrEmpty(listViewBase.Name))
                    {
                        // This name is what lets ScrollViewer_SizeChanged find the list again,
                        // starting from its ScrollViewer.
                        listViewBase.Name = ParentName;
                    }
                    else
                    {
                        ParentName = listViewBase.Name;
                    }
                }
            }
        }

        private void ScrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Only the final position of a scroll triggers a recalculation, not every intermediate
            // step.
            if (!e.IsIntermediate)
            {
                SetItemsToRequestThumbnail();
            }
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is ScrollViewer scrollView)
            {
                // Walks up from the ScrollViewer to the list named ParentName, then re-sizes items
                // from its first container.
                ListViewBase listView = scrollView.FindParent<ListViewBase>(ParentName);
                OnScrollViewerChanged(listView?.ContainerFromIndex(0));
            }
        }

        #endregion

        #region Multimedia Properties
        private string _categoryDescription;
        public string CategoryDescription
        {
            get
            {
                return _categoryDescription;
            }

            set
            {
                SetProperty(ref _categoryDescription, value, nameof(CategoryDescription));
            }
        }
        private string _selectedItemsCount;
        public string SelectedItemsCount
        {
            get
            {
                return _selectedItemsCount;
            }

            set
            {
                SetProperty(ref _selectedItemsCount, value, nameof(SelectedItemsCount));
            }
        }
        private double _size;
        public double SelectedSize
        {
            get
            {
                return _size;
            }

            set
            {
                SetProperty(ref _size, value, nameof(SelectedSize));
            }
        }
        private bool _bSelectAll;
        public bool IsSelectAllChecked
        {
            get
            {
                return _bSelectAll;
            }

            set
            {
                SetProperty(ref _bSelectAll, value, nameof(IsSelectAllChecked));
            }
        }
        /// <summary>
        /// This category's entry in the backup. It holds the persisted OriginalSelected flag and is
        /// set to null on unload.
        /// </summary>
        private Core.Models.BackupMultiMediaInfo _backupMultiMediaInfo;

        private ObservableCollection<MultimediaFolder> _multimediaFolders;
        public ObservableCollection<MultimediaFolder> MultimediaFolders
        {
            get
            {
                return _multimediaFolders;
            }

            set
            {
                SetProperty(ref _multimediaFolders, value, nameof(MultimediaFolders));
            }
        }

        private MultimediaFolder _selectedMultimediaFolder;
        public MultimediaFolder SelectedMultimediaFolder
        {
            get { return _selectedMultimediaFolder; }
            set
            {
                SetProperty(ref _selectedMultimediaFolder, value, nameof(SelectedMultimediaFolder));

                // Choosing a folder requests thumbnails for its visible files. Null, which is set
                // on unload, and the home screen category skip this.
                if (value != null && _nCategory != Core.Models.BnRTypes.BnRCategory.HomeScreen_Category)
                {
                    SetItemsToRequestThumbnail();
                }
            }
        }

        private int _selectedOriginalItemsCount;
        public int SelectedOriginalItemsCount
        {
            get
            {
                return _selectedOriginalItemsCount;
            }

            set
            {
                SetProperty(ref _selectedOriginalItemsCount, value, nameof(SelectedOriginalItemsCount));
            }
        }
        private string _totalOriginalSelectedFiles;
        public string TotalOriginalSelectedFiles
        {
            get
            {
                return _totalOriginalSelectedFiles;
            }

            set
            {
                SetProperty(ref _totalOriginalSelectedFiles, value, nameof(TotalOriginalSelectedFiles));
            }
        }
        private string _originalFileDescription;
        public string OriginalFileDescription
        {
            get
            {
                return _originalFileDescription;
            }

            set
            {
                SetProperty(ref _originalFileDescription, value, nameof(OriginalFileDescription));
            }
        }

        private bool _originalSelected;
        public bool OriginalSelected
        {
            get
            {
                return _originalSelected;
            }

            set
            {
                SetProperty(ref _originalSelected, value, nameof(OriginalSelected));

                // Mirrors the choice into the backup info, so it is kept on the backup data and
                // not only on this view model.
                if (_backupMultiMediaInfo != null)
                {
                    _backupMultiMediaInfo.OriginalSelected = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Height of the list header. The range math subtracts it so that header space is not
        /// counted as item rows.
        /// </summary>
        public double HeightOfHeaderGridView { get; set; }
        public ScrollViewer ScrollViewerOfGridView { get; set; }
        /// <summary>
        /// Item cell size: set from the constants at construction, then from the first container's
        /// actual size.
        /// </summary>
        public double ItemActualWidth { get; set; }
        public double ItemActualHeight { get; set; }
    }
}
