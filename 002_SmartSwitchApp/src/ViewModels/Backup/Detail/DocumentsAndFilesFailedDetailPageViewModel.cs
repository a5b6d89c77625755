/*
 * Uses the failed-item page logic inherited from MultimediaBaseFailedDetailPageViewModel for the
 * documents and files category. Initialize runs the base setup and then sets CategoryType, so the
 * category is in place before UpdateItemsListDocumentAndFile forwards to the inherited
 * UpdateItemList.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup.Detail;

public class DocumentsAndFilesFailedDetailPageViewModel : MultimediaBaseFailedDetailPageViewModel
{
    public DocumentsAndFilesFailedDetailPageViewModel(IBackupResultInformations backupResultInformations,
        INavigationService navigationService) : base(backupResultInformations, navigationService)
    {
        InitializeBase();
    }

    protected override void Initialize()
    {
        base.Initialize();
        CategoryType = BnRCategory.DocFiles_Category;
    }

    public void UpdateItemsListDocumentAndFile()
    {
        UpdateItemList();
    }
}
