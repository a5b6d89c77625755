/*
 * Shell-page view model for the information section. It hands the page's Frame to the shared
 * navigation service and forwards each page navigation request, with its optional parameter, to
 * that same service.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;

namespace SmartSwitchApp.ViewModels;

public class SmartSwitchInformationShellPageViewModel : ScopedViewModel
{
    private readonly INavigationService _navigationService;

    public SmartSwitchInformationShellPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;

        InitializeBase();
    }

    #region Methods
    public void ChangeFrame(Frame frame)
    {
        _navigationService.ChangeFrame(frame);
    }

    public void NavigateToPage(Type page, object? parameter = null)
    {
        _navigationService.NavigateToType(page, parameter);
    }

    #endregion
}
