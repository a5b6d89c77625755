/*
 * Backs the documents and files page for DocFiles_Category_EX, differing from the plain documents
 * page only in the category id passed to DocumentsAndFilesPageViewModelBase.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class DocumentsAndFilesExtPageViewModel : DocumentsAndFilesPageViewModelBase
{        
    public DocumentsAndFilesExtPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategoryEx.DocFiles_Category_EX)
    {
        InitializeBase();
    }
}
