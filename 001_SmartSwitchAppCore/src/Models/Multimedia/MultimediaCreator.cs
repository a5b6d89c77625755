using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Core.Models.Multimedia
{
    /// <summary>
    /// Turns an engine file record into a list row for the media category it was listed under.
    /// </summary>
    public static class MultimediaCreator
    {
        /// <summary>
        /// Returns null when the category is not a media category or the file's item type does not
        /// belong to it.
        /// </summary>
        public static MultimediaFile? Create(int category, SFile file)
        {
            ItemType[] types = category switch
            {
                (int)BnRCategory.Images_Category or (int)BnRCategoryEx.Images_Category_EX => ItemCategoryImages,
                (int)BnRCategory.Videos_Category or (int)BnRCategoryEx.Videos_Category_EX => ItemCategoryVideos,
                (int)BnRCategory.Audio_Category or (int)BnRCategoryEx.Audio_Category_EX => ItemCategoryAudio,
                (int)BnRCategory.DocFiles_Category or (int)BnRCategoryEx.DocFiles_Category_EX => ItemCategoryDocFiles,
                _ => null
            };
            if (types == null || !types.Contains(file._itemType))
            {
                return null;
            }

            return new MultimediaFile
            {
                Name = file._fileInfo.FileName,
                ItemType = file._itemType,
                FileInfo = file._fileInfo,
                FileSize = file._fileInfo.Length,
                ThumbnailPath = file._strThumbPath,
                Cover = file._strThumbPath,
                Selected = true
            };
        }
    }
}
