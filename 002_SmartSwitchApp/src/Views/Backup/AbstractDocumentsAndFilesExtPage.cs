using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;

namespace SmartSwitchApp.Views.Backup
{
    /// <summary>
    /// Documents &amp; Files extension page.
    /// </summary>
    public abstract class AbstractDocumentsAndFilesExtPage : BindedPage<DocumentsAndFilesExtPageViewModel>
    {
        /// <summary>
        /// Protected, so only derived pages construct it; the body adds nothing beyond the base
        /// constructor.
        /// </summary>
        protected AbstractDocumentsAndFilesExtPage()
        {

        }
    }
}
