/*
 * Abstract page base that fixes BindedPage's type argument to DocumentsAndFilesPageViewModel for
 * subclasses to inherit.
 */
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Views.Backup
{
    public abstract class AbstractDocumentsAndFilesPage : BindedPage<DocumentsAndFilesPageViewModel>
    {
        /// <summary>
        /// Protected, so only subclasses can construct it.
        /// </summary>
        protected AbstractDocumentsAndFilesPage() : base()
        {
        }
    }
}
