namespace SmartSwitchApp.Core.Models.Multimedia
{
    /// <summary>
    /// One media file of a folder, built from the engine's SFile. Cover is what the views show; it
    /// takes ThumbnailPath when RefeshCoverImage is called.
    /// </summary>
    public class MultimediaFile : ListBaseItem
    {
        private string _name;
        private string _thumbnailPath;
        private string _cover;
        private bool _isLoaded;

        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string ThumbnailPath { get => _thumbnailPath; set => SetProperty(ref _thumbnailPath, value); }
        public string Cover { get => _cover; set => SetProperty(ref _cover, value); }
        public bool IsLoaded { get => _isLoaded; set => SetProperty(ref _isLoaded, value); }
        public BnRTypes.ItemType ItemType { get; set; }
        public IsAppListFileInfo FileInfo { get; set; }
        public long FileSize { get; set; }

        public void RefeshCoverImage()
        {
            Cover = ThumbnailPath;
            IsLoaded = true;
        }
    }
}
