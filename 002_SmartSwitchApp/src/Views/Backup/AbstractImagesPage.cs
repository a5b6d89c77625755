using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup
{
    /// <summary>
    /// Abstract Images Page to make xaml UI binding
    /// </summary>
    public abstract class AbstractImagesPage : BindedPage<ImagesPageViewModel>
    {
    }
}
