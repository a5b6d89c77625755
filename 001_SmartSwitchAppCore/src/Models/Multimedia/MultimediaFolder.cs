/*
 * Holds one media folder's display state and its files for the folder and file lists. The file
 * counts are recomputed only when Files is assigned or RefreshQuantityFilesSelected is called.
 * Clone gives each copy its own file rows, so a copy can be changed and then discarded without
 * touching the original's check boxes.
 */
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models.Multimedia
{
    /// <summary>
    /// One media folder with its files. IsSelected marks the folder shown in the file list, while
    /// Selected is its check box; the counts follow the files once RefreshQuantityFilesSelected runs.
    /// </summary>
    public class MultimediaFolder : ListBaseItem
    {
        private string _name;
        private string _thumbnailPath;
        private string _cover;
        private bool _isSelected;
        private bool _isLoaded;
        private bool _isDefaultImage = true;
        private int _totalFiles;
        private int _totalSelectedFiles;
        private bool _visibleTotalSelectedFiles;
        private ObservableCollection<MultimediaFile> _files = new();

        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string FolderPath { get; set; }
        public string ThumbnailPath { get => _thumbnailPath; set => SetProperty(ref _thumbnailPath, value); }
        public string Cover { get => _cover; set => SetProperty(ref _cover, value); }
        public bool IsHidden { get; set; }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public bool IsLoaded { get => _isLoaded; set => SetProperty(ref _isLoaded, value); }
        public bool IsDefaultImage { get => _isDefaultImage; set => SetProperty(ref _isDefaultImage, value); }
        public int TotalFiles { get => _totalFiles; set => SetProperty(ref _totalFiles, value); }
        public int TotalSelectedFiles { get => _totalSelectedFiles; set => SetProperty(ref _totalSelectedFiles, value); }
        public bool VisibleTotalSelectedFiles { get => _visibleTotalSelectedFiles; set => SetProperty(ref _visibleTotalSelectedFiles, value); }

        public ObservableCollection<MultimediaFile> Files
        {
            get => _files;
            set
            {
                // A null value is stored as an empty collection. The counts are refreshed only
                // when a different collection object is assigned. Adding, removing or checking
                // files inside the same collection leaves them stale until
                // RefreshQuantityFilesSelected is called.
                if (SetProperty(ref _files, value ?? new()))
                {
                    RefreshQuantityFilesSelected();
                }
            }
        }

        /// <summary>
        /// Copies the files too, so their check boxes are kept apart from the original's.
        /// </summary>
        public override object Clone()
        {
            var copy = (MultimediaFolder)base.Clone();
            // The memberwise copy still points at the original collection, so it is replaced here.
            // Writing the field directly raises no change notice, and the counts keep the values
            // copied from the original.
            copy._files = new ObservableCollection<MultimediaFile>(Files.Select(file => (MultimediaFile)file.Clone()));
            return copy;
        }

        public void RefeshCoverImage()
        {
            Cover = ThumbnailPath;
            // A folder without a thumbnail path keeps showing the default image.
            IsDefaultImage = string.IsNullOrEmpty(ThumbnailPath);
            IsLoaded = true;
        }

        public void RefreshQuantityFilesSelected()
        {
            TotalFiles = Files.Count;
            // Example: 5 files with 2 checked give TotalFiles 5, TotalSelectedFiles 2 and
            // VisibleTotalSelectedFiles true. With none checked, the flag is false.
            TotalSelectedFiles = Files.Count(f => f.Selected);
            VisibleTotalSelectedFiles = TotalSelectedFiles > 0;
        }
    }
}
