/*
 * Lets the backup progress shell page hand its content frame to the navigation service and then
 * navigate by page type, with an optional parameter, through that same service.
 */
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using Microsoft.UI.Xaml.Controls;
using System;

namespace SmartSwitchApp.ViewModels
{
    public class BackupProgressShellPageViewModel : TransientViewModel
    {
        private readonly INavigationService _navigationService;
        public BackupProgressShellPageViewModel(INavigationService navigationService) 
        {
            _navigationService = navigationService;
            this.InitializeBase();
        }

        /// <summary>
        /// The frame is passed unchanged to the navigation service, which NavigateToPage then uses
        /// for type-based navigation.
        /// </summary>
        public void ChangeFrame(Microsoft.UI.Xaml.Controls.Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter);
        }
    }
}
