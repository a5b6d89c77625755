/*
 * Closes BindedPage over ImagesExtPageViewModel so those pages share one base type.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup;

public abstract class AbstractImagesExtPage : BindedPage<ImagesExtPageViewModel>
{
    protected AbstractImagesExtPage() { }
}
