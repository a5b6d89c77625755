/*
 * Loads thumbnails for the multimedia items that are visible in a list, in batches on a background
 * thread, and shows them when the backup service reports them. Scroll and resize events from the
 * list's ScrollViewer call SetItemsToRequestThumbnail, which finds the visible files not yet
 * loaded and queues them in groups of six under _lockObject. A worker thread started by
 * LoadThumbnailStart takes one group at a time. It passes files whose PNG already exists straight
 * to OnThumbnailLoaded, asks the service for the rest, and blocks on an AutoResetEvent until
 * OnThumbnailLoaded sets it. OnThumbnailLoaded finds items by id in the selected folder and its
 * previous-folder counterpart and updates them on the UI thread. LoadThumbnailStop or
 * OnPageUnloaded cancels the worker and releases its wait.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Core.Models.Multimedia;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services.Interfaces;
using Samsung.OneUI.WinUI.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SmartSwitchApp.Models.Backup
{
    /// <summary>
    /// Subclasses choose the item string sent with each thumbnail request by overriding
    /// GetStringOfItem. The category passed in sets the default row height.
    /// </summary>
    public abstract class ThumbnailViewModelBase : MultimediaViewModelBase
    {
        private readonly string ThumbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"ExampleVendor\Smart Switch PC\PickerInfo\thumb");
        /// <summary>
        /// Default item size in pixels for the visible-range math. It is used until
        /// OnScrollViewerChanged reads the real size of the first container.
        /// </summary>
        private const int WIDTH_OF_ITEM_IMAGE_OR_VIDEO = 89;
        private const int HEIGHT_OF_ITEM_IMAGE_OR_VIDEO = 87;
        private const int HEIGHT_OF_ITEM_AUDIO = 60;
        /// <summary>
        /// Batch size for requests. For example, 14 visible files become queued groups of 6, 6 and
        /// 2.
        /// </summary>
        private const int ITEMS_OF_SESSION_REQUEST_THUMBNAILS = 6;
        /// <summary>
        /// Lookup from file id to item in the selected folder. It is rebuilt for every non-null
        /// folder set, so OnThumbnailLoaded can match the ids the service returns.
        /// </summary>
        private Dictionary<long, MultimediaFile> DicIdToMediaFile { get; set; }
        /// <summary>
        /// The entry in _prevMultimediaFolders with the selected folder's path, plus its own id
        /// lookup. OnThumbnailLoaded updates items in both copies.
        /// </summary>
        private MultimediaFolder PrevSelectedMultimediaFolder { get; set; }
        private Dictionary<long, MultimediaFile> DicPrevIdToMediaFile { get; set; }
        /// <summary>
        /// Name used to find the list again from its ScrollViewer on resize. A named list
        /// overwrites this value; an unnamed list is given it.
        /// </summary>
        private string ParentName { get; set; } = "MultimediaListViewBase";

        public double HeightOfHeaderView { get; set; }

        public ScrollViewer ScrollViewerOfView { get; set; }

        /// <summary>
        /// Shared by the queuing task and the worker thread. Every Enqueue, Clear and TryDequeue
        /// runs inside a lock on _lockObject.
        /// </summary>
        private Queue<IEnumerable<MultimediaFile>> MultimediaFilesLoadThumbnailQueue { get; set; }
        private Thread LoadThumbnailThread { get; set; }
        /// <summary>
        /// Holds the worker while the service makes missing thumbnails. OnThumbnailLoaded and
        /// LoadThumbnailStop set it.
        /// </summary>
        private AutoResetEvent LoadThumnailWaitEvent { get; set; }
        /// <summary>
        /// Replaced by each LoadThumbnailStart. OnThumbnailLoaded and LoadThumbnailStop read
        /// whichever source is current.
        /// </summary>
        private CancellationTokenSource LoadThumbnailCancellationToken { get; set; }
        private static object _lockObject;

        private double ItemActualWidth { get; set; }
        private double ItemActualHeight { get; set; }
        public ThumbnailViewModelBase(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator, int category) : base(bnrService, uiThreadService, eventAggregator, category)
        {
            _lockObject = new object();
            MultimediaFilesLoadThumbnailQueue = new Queue<IEnumerable<MultimediaFile>>();
            ItemActualWidth = WIDTH_OF_ITEM_IMAGE_OR_VIDEO;
            // Audio rows start 60 tall and other categories 87; the width starts at 89 for every
            // category.
            ItemActualHeight = category == (int)BnRCategory.Audio_Category ? HEIGHT_OF_ITEM_AUDIO : HEIGHT_OF_ITEM_IMAGE_OR_VIDEO;
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Starts unsignalled, so a WaitOne blocks until OnThumbnailLoaded or LoadThumbnailStop
            // calls Set.
            LoadThumnailWaitEvent = new AutoResetEvent(false);
            LoadThumbnailCancellationToken = new CancellationTokenSource();
        }

        protected override void Uninitialize()
        {
            base.Uninitialize();
            // Without this call the worker thread keeps looping after the view model is torn down.
            LoadThumbnailStop();
        }

        protected override void RegisterHandlers()
        {
            base.RegisterHandlers();
            // The worker raises this same service event for thumbnails already on disk, so found
            // and newly made thumbnails both end in OnThumbnailLoaded.
            _bnrService.OnThumbnailLoaded += OnThumbnailLoaded;
        }

        protected override void UnregisterHandlers()
        {
            base.UnregisterHandlers();
            _bnrService.OnThumbnailLoaded -= OnThumbnailLoaded;
        }

        /// <summary>
        /// Does nothing here. VideosPageViewModelBase calls it before it writes its description.
        /// </summary>
        protected override void CategoryLoadingCompleted()
        {
        }

        /// <summary>
        /// This empty default is what LoadThumbnail receives as the item string unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual string GetStringOfItem()
        {
            return "";
        }

        /// <summary>
        /// Only a List&lt;IsAppListFileInfo&gt; payload updates items; any other payload only
        /// releases the wait event. Items already loaded are left untouched, and the others get a
        /// path and a cover refresh on the UI thread.
        /// </summary>
        protected void OnThumbnailLoaded(object obj)
        {
            if (obj is List<IsAppListFileInfo> isAppList)
            {
                // A cancelled load skips all UI work but still reaches the Set at the end, so a
                // worker blocked in WaitOne is released.
                if (!(LoadThumbnailCancellationToken?.IsCancellationRequested ?? false))
                {
                    foreach (var app in isAppList)
                    {
                        if (LoadThumbnailCancellationToken?.IsCancellationRequested ?? false)
                        {
                            break;
                        }

                        // Ids that are not in the selected folder's lookup are skipped here.
                        if (DicIdToMediaFile.TryGetValue(app.Id, out var media))
                        {
                            if (media?.IsLoaded != true)
                            {
                                _uiThreadService.UpdateUIThreadAsync(() =>
                                {
                                    // The path is built from the id, which is the same name the
                                    // worker tests on disk.
                                    media.ThumbnailPath = $@"{ThumbPath}\{app.Id}.png";
                                    media.RefeshCoverImage();
                                });
                            }
                        }

                        if (DicPrevIdToMediaFile != null)
                        {
                            if (DicPrevIdToMediaFile.TryGetValue(app.Id, out var prevMedia))
                            {
                                if (prevMedia?.IsLoaded != true)
                                {
                                    _uiThreadService.UpdateUIThreadAsync(() =>
                                    {
                                        prevMedia.ThumbnailPath = $@"{ThumbPath}\{app.Id}.png";
                                        prevMedia.RefeshCoverImage();
                                    });
                                }
                            }
                        }
                    }

                    // Queued after the item updates, so a folder can take its first file's
                    // thumbnail once that file is loaded.
                    _uiThreadService.UpdateUIThreadAsync(() =>
                    {
                        UpdateFolderThumbnail(SelectedMultimediaFolder);
                        UpdateFolderThumbnail(PrevSelectedMultimediaFolder);
                    });
                }
            }

            // Runs whether or not the payload matched, so the worker never stays parked on an
            // unrelated payload.
            LoadThumnailWaitEvent?.Set();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate file id, and a null dic skips every add.
        /// </summary>
        private void MakeDictionary(Dictionary<long, MultimediaFile> dic, System.Collections.ObjectModel.ObservableCollection<MultimediaFile> files)
        {
            foreach (var file in files.OrEmptyIfNull())
            {
                dic?.Add(file.FileInfo.Id, file);
            }
        }

        /// <summary>
        /// Copies the first file's thumbnail to the folder cover. It does this only when the folder
        /// is not yet loaded and that first file is; otherwise the folder is left as is.
        /// </summary>
        private void UpdateFolderThumbnail(MultimediaFolder folder)
        {
            if (folder == null) return;
            if(folder.IsLoaded) return;

            if (folder.Files?.Count > 0)
            {
                var file = folder.Files.First();
                if (file?.IsLoaded == true)
                {
                    folder.ThumbnailPath = file.ThumbnailPath;
                    folder.RefeshCoverImage();
                }
            }
        }

        /// <summary>
        /// Rebuilds the previous lookup only when the matching previous folder changes, so
        /// selecting the same folder again does not rebuild it.
        /// </summary>
        private void OnMultimediaFolderSelected()
        {
            if (_prevMultimediaFolders?.Count > 0)
            {
                // FirstOrDefault() yields null when no previous folder has this path, which the
                // null check below handles.
                var prevMultimediaFolder = _prevMultimediaFolders?
                                      .Where(x => x.FolderPath == SelectedMultimediaFolder.FolderPath)
                                      .FirstOrDefault();
                if (prevMultimediaFolder != null)
                {
                    if (prevMultimediaFolder != PrevSelectedMultimediaFolder)
                    {
                        PrevSelectedMultimediaFolder = prevMultimediaFolder;
                        DicPrevIdToMediaFile = new Dictionary<long, MultimediaFile>();
                        MakeDictionary(DicPrevIdToMediaFile, PrevSelectedMultimediaFolder.Files);
                        UpdateFolderThumbnail(PrevSelectedMultimediaFolder);
                    }
                }
            }
        }

        /// <summary>
        /// SelectedMultimediaFolder must be non-null here. It is marked selected before the
        /// previous folder is paired with it.
        /// </summary>
        public void SetMultimediaFolderSelected()
        {
            SelectedMultimediaFolder.IsSelected = true;
            OnMultimediaFolderSelected();
        }

        /// <summary>
        /// Replaces any pending batches with batches for the current viewport. The viewport is read
        /// on the calling thread, the queuing runs off the UI thread, and each batch is a lazy
        /// Skip/Take over the same list.
        /// </summary>
        public void SetItemsToRequestThumbnail()
        {
            // The viewport is read before Task.Run because it reads ScrollViewer properties.
            var mediaFilestoRequest = CalculateItemsToRequestThumbnail();
            Task.Run(() =>
            {
                // Drops the batches for the old viewport so the worker moves to the new one next.
                // A batch the worker has already taken still finishes.
                ClearQueue();
                int startLoadIndex = 0;
                int countLoadIndex = 0;
                // For example, 14 files give Skip(0).Take(6), Skip(6).Take(6) and
                // Skip(12).Take(2). An empty list queues nothing.
                for (int remainCount = mediaFilestoRequest.Count(); remainCount > 0; startLoadIndex += countLoadIndex)
                {
                    if (remainCount > ITEMS_OF_SESSION_REQUEST_THUMBNAILS)
                    {
                        countLoadIndex = ITEMS_OF_SESSION_REQUEST_THUMBNAILS;
                        remainCount -= ITEMS_OF_SESSION_REQUEST_THUMBNAILS;
                    }
                    else
                    {
                        countLoadIndex = remainCount;
                        remainCount = 0;
                    }

                    var curMedias = mediaFilestoRequest.Skip(startLoadIndex).Take(countLoadIndex);
                    lock (_lockObject)
                    {
                        MultimediaFilesLoadThumbnailQueue?.Enqueue(curMedias);
                    }
                }
            });
        }

        /// <summary>
        /// Returns the unloaded files of the selected folder whose rows fall in the viewport. It
        /// returns an empty list when no ScrollViewer is attached.
        /// </summary>
        private List<MultimediaFile> CalculateItemsToRequestThumbnail()
        {
            if(ScrollViewerOfView == null)
            {
                return new List<MultimediaFile>();
            }

            // While the header is partly visible, heightOfScreenTitle is its visible part and
            // headerHeightOfView is zero. Once the header has scrolled away, the roles swap and
            // headerHeightOfView is how far the items have scrolled.
            double heightOfScreenTitle = Math.Max(HeightOfHeaderView - ScrollViewerOfView.VerticalOffset, 0);
            double headerHeightOfView = Math.Max(ScrollViewerOfView.VerticalOffset - HeightOfHeaderView, 0);
            double displayOfView = ScrollViewerOfView.ViewportHeight - heightOfScreenTitle;

            // For example, a viewport width of 400 and an item width of 89 give (400 - 8) / 89 =
            // 4.4, so 4 columns.
            int columns = (int)((ScrollViewerOfView.ViewportWidth - 8) / ItemActualWidth);

            // For example, with no header, an offset of 200, a viewport of 500 and rows 87 tall:
            // start = (int)(200/87 + 0.3) = 2 and end = (int)(700/87 + 0.8) = 8.
            int startVisibleIndex = (int)((headerHeightOfView) / ItemActualHeight + 0.3);
            int endVisibleIndex = (int)((headerHeightOfView + displayOfView) / ItemActualHeight + 0.8);

            // Continuing the example with 4 columns: items from index 8, with a count of 24.
            int startPecachIndex = startVisibleIndex * columns;
            int countPecachIndex = (endVisibleIndex - startVisibleIndex) * columns;

            // Loaded files are filtered out after Take, so the result can be shorter than the
            // count.
            var MultimediaFilesToRequest = SelectedMultimediaFolder.Files.Skip(startPecachIndex).Take(countPecachIndex)
                                                            .Where(wh => wh.IsLoaded == false).ToList();

            return MultimediaFilesToRequest;
        }

        private void ClearQueue()
        {
            lock (_lockObject)
            {
                MultimediaFilesLoadThumbnailQueue?.Clear();
            }
        }

        /// <summary>
        /// Cancel comes first so the worker loop ends, then Set wakes a worker blocked in WaitOne
        /// so it sees the cancel. Clearing the queue drops any unsent batches.
        /// </summary>
        public void LoadThumbnailStop()
        {
            LoadThumbnailCancellationToken?.Cancel();
            LoadThumnailWaitEvent?.Set();
            ClearQueue();
        }

        /// <summary>
        /// A new token per start; each worker keeps the token it was started with, so a later start
        /// does not revive an earlier worker.
        /// </summary>
        public void LoadThumbnailStart()
        {
            ClearQueue();
            var cancellationTokenSource = new CancellationTokenSource();
            LoadThumbnailCancellationToken = cancellationTokenSource;
            // The loop captures this start's token source, so a later LoadThumbnailStart or Stop
            // changes only the source it holds.
            LoadThumbnailThread = new Thread(() =>
            {
                while (!cancellationTokenSource.IsCancellationRequested)
                {
                    // Count is read outside the lock. The TryDequeue inside the lock can still
                    // come back empty, and the null check below covers that case.
                    if (MultimediaFilesLoadThumbnailQueue?.Count > 0)
                    {
                        IEnumerable<MultimediaFile> curMedias = null;
                        lock (_lockObject)
                        {
                            MultimediaFilesLoadThumbnailQueue?.TryDequeue(out curMedias);
                        }

                        // Count() runs the lazy Skip/Take over the list now, so the batch reflects
                        // the list at this moment.
                        if (curMedias != null && curMedias.Count() > 0)
                        {
                            List<IsAppListFileInfo> thumbnailedList = new List<IsAppListFileInfo>();
                            List<IsAppListFileInfo> noThumbnailList = new List<IsAppListFileInfo>();
                            foreach (var media in curMedias)
                            {
                                // A PNG named after the file id already in ThumbPath counts as
                                // done and is not requested again.
                                var thumbnailFilePath = System.IO.Path.Combine(ThumbPath, $"{media.FileInfo.Id}.png");
                                if (System.IO.File.Exists(thumbnailFilePath))
                                {
                                    thumbnailedList.Add(media.FileInfo);
                                }
                                else
                                {
                                    noThumbnailList.Add(media.FileInfo);
                                }
                            }

                            if (thumbnailedList.Count > 0)
                            {
                                // Runs OnThumbnailLoaded on this thread, and that method ends by
                                // setting the wait event.
                                _bnrService.OnThumbnailLoaded?.Invoke(thumbnailedList);
                            }

                            if (noThumbnailList.Count > 0)
                            {
                                // Reset clears the Set from the call above. Without it, WaitOne
                                // would return at once and the next batch would go out before the
                                // service answers.
                                LoadThumnailWaitEvent?.Reset();
                                _bnrService.LoadThumbnail(GetStringOfItem(), noThumbnailList.ToArray(), noThumbnailList.Count, ThumbPath);
                                // Resumes only after OnThumbnailLoaded or LoadThumbnailStop sets
                                // the event.
                                LoadThumnailWaitEvent?.WaitOne();
                            }
                        }
                    }
                }
            });
            // A background thread does not keep the process alive when the app exits.
            LoadThumbnailThread.IsBackground = true;
            LoadThumbnailThread.Start();

        }

        /// <summary>
        /// sender is the first item container, and its actual size replaces the item size. A null
        /// sender keeps the old size and still triggers a request.
        /// </summary>
        public void OnScrollViewerChanged(object sender)
        {
            var itemContainer = sender as FrameworkElement;
            if (itemContainer != null)
            {
                ItemActualWidth = itemContainer.ActualWidth;
                ItemActualHeight = itemContainer.ActualHeight;
            }
            SetItemsToRequestThumbnail();
        }

        /// <summary>
        /// Reads the header height and the ScrollViewer, measures the first container, and then
        /// subscribes to scroll and resize events for later requests.
        /// </summary>
        public void UpdateScrollViewer(object sender)
        {
            var multimedialistView = sender as ListViewBase;
            if (multimedialistView != null)
            {
                var children = multimedialistView.Header as FrameworkElement;
                if (children != null)
                {
                    HeightOfHeaderView = children.ActualHeight;
                }
                var scrollViewer = multimedialistView.GetScrollViewer();
                if (scrollViewer != null)
                {
                    ScrollViewerOfView = scrollViewer;
                    OnScrollViewerChanged(multimedialistView.ContainerFromIndex(0));
                    ScrollViewerOfView.ViewChanged += ScrollViewer_ViewChanged;
                    ScrollViewerOfView.SizeChanged += ScrollViewer_SizeChanged;
                    // A named list is what lets ScrollViewer_SizeChanged find it by ParentName
                    // through FindParent.
                    if (string.IsNullOrEmpty(multimedialistView.Name))
                    {
                        multimedialistView.Name = ParentName;
                    }
                    else
                    {
                        ParentName = multimedialistView.Name;
                    }
                }
            }
            
        }

        private void ScrollViewer_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Requests are made only when a scroll settles, not on every intermediate frame.
            if (!e.IsIntermediate)
            {
                SetItemsToRequestThumbnail();
            }
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null)
            {
                // Looks upward by ParentName so the first container can be measured again after a
                // resize.
                var mlv = scrollViewer.FindParent<ListViewBase>(ParentName);
                OnScrollViewerChanged(mlv?.ContainerFromIndex(0));
            }
        }

        /// <summary>
        /// Detaches the handlers added in UpdateScrollViewer. A null ScrollViewerOfView makes the
        /// later viewport math return an empty list.
        /// </summary>
        public void OnPageUnloaded()
        {
            LoadThumbnailStop();
            if(ScrollViewerOfView != null)
            {
                ScrollViewerOfView.ViewChanged -= ScrollViewer_ViewChanged;
                ScrollViewerOfView.SizeChanged -= ScrollViewer_SizeChanged;
                ScrollViewerOfView = null;
            }
        }

        /// <summary>
        /// Setting a non-null folder rebuilds the id lookup, so thumbnails that arrive later can be
        /// matched. Pairing with a previous folder and a new request happen only if the folder is
        /// already marked selected.
        /// </summary>
        public override MultimediaFolder SelectedMultimediaFolder
        {
            get
            {
                return base.SelectedMultimediaFolder;
            }
            set
            {
                // The base value is set first, because MakeDictionary and UpdateFolderThumbnail
                // read the folder back through this property's getter.
                base.SelectedMultimediaFolder = value;
                if(value != null)
                {
                    DicIdToMediaFile = new Dictionary<long, MultimediaFile>();
                    MakeDictionary(DicIdToMediaFile, SelectedMultimediaFolder.Files);
                    UpdateFolderThumbnail(SelectedMultimediaFolder);
                    if (value.IsSelected)
                    {
                        OnMultimediaFolderSelected();
                        SetItemsToRequestThumbnail();
                    }
                }
            }
        }
    }
}
