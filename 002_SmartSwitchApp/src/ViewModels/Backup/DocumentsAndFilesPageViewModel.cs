/*
 * Backs the documents and files page for DocFiles_Category, leaving the behaviour to
 * DocumentsAndFilesPageViewModelBase.
 */
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Models.Backup;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class DocumentsAndFilesPageViewModel : DocumentsAndFilesPageViewModelBase
{
    public DocumentsAndFilesPageViewModel(IBnRService bnrService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        : base(bnrService, uiThreadService, eventAggregator, (int)Core.Models.BnRTypes.BnRCategory.DocFiles_Category)
    {
        InitializeBase();
    }
}
