/*
 * Binds the restore page for the documents-and-files category to RestoreMultimeidaViewModelBase,
 * passing DocFiles_Category, so the base class supplies all behaviour; the constructor only adds
 * the localized description shown on the page.
 */
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models.Restore;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreDocumentsAndFilesPageViewModel : RestoreMultimeidaViewModelBase
    {
        public RestoreDocumentsAndFilesPageViewModel(IUIThreadService uiThreadService, INavigationService navigationService,
            IEventAggregator eventAggregator) :
            base(uiThreadService, navigationService, eventAggregator, BnRCategory.DocFiles_Category)
        {
            InitializeBase();
            CategoryDescription = "MSG_RestoreDocAndFilesDescription".GetLocalized();
        }
    }
}
