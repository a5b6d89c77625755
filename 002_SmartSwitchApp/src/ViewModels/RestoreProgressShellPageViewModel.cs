/*
 * Handles navigation for the restore-progress shell page by passing the page's frame and page-type
 * requests on to the navigation service.
 */
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Models;
using System;
using Microsoft.UI.Xaml.Controls;


namespace SmartSwitchApp.ViewModels
{
    public class RestoreProgressShellPageViewModel : ScopedViewModel
    {

        private readonly INavigationService _navigationService;


        public RestoreProgressShellPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            InitializeBase();
        }
        
        public void ChangeFrame(Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }
        
        /// <summary>
        /// Navigates without a parameter, unlike the overloads on the other shell view models.
        /// </summary>
        public void NavigateToPage(Type page)
        {
            _navigationService.NavigateToType(page);
        }
    }
}
