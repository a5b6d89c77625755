/*
 * Abstract base for backup result view models. It holds the list of backed-up categories and sends
 * a category to its result page. The page comes from one of two lookup tables, chosen by success
 * or failure, and the move is done through the navigation service given to the constructor.
 */
using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;
using SmartSwitchApp.DataTypes.Collections;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Pages.Restore;

public abstract class BackupResultViewModelBase : ScopedViewModel
{
    private readonly INavigationService _navigationService;

    public BackupResultViewModelBase(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// With success, the success table is used; otherwise the failed-page table is used. When the
    /// category has no entry in the chosen table, pageType stays null and no navigation happens.
    /// </summary>
    public void NavigateToPage(BnRCategory backupCategoriesTypes, bool success = true)
    {
        Type? pageType;
        if (success)
        {
            Dictionaries.BackupCategoriesTypesToPageTypeDictionary.TryGetValue(backupCategoriesTypes, out pageType);
        }
        else
        {
            Dictionaries.BackupCategoriesTypesToFailedPageTypeDictionary.TryGetValue(backupCategoriesTypes, out pageType);
        }
        if (pageType != null)
        {
            _navigationService.NavigateToType(pageType);
        }
    }

    private ObservableCollection<CategoryBackedUp> _categoriesBackedUpList;
    public ObservableCollection<CategoryBackedUp> CategoriesBackedUpList
    {
        get => _categoriesBackedUpList;
        // The setter goes through the base SetProperty instead of assigning the field directly.
        set => SetProperty(ref _categoriesBackedUpList, value);
    }
}
