/*
 * Holds the loading page's IsLoadingData flag, which starts true so the page shows as loading
 * until something sets it to false. It also exposes a public ListOfStorage field that starts
 * unassigned.
 */
using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Backup;

public class LoadingPageViewModel : ScopedViewModel
{
    private bool _isLoadingData = true;
    
    public List<ObservableCollection<Category>> ListOfStorage = null!;

    public LoadingPageViewModel(IBnRService bnrService, IEventAggregator eventAggregator)
    {
        InitializeBase();
    }

    public bool IsLoadingData
    {
        get => _isLoadingData;
        set => SetProperty(ref _isLoadingData, value);
    }
}
