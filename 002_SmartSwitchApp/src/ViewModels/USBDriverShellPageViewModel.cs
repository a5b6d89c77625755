/*
 * Backs the USB driver shell page by passing its frame and its page navigation requests straight
 * to the navigation service. ChangeFrame must run before NavigateToPage for pages to load into
 * that frame.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;
using System;

namespace SmartSwitchApp.ViewModels
{
    public class USBDriverShellPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;

        public USBDriverShellPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            InitializeBase();
        }

        public void ChangeFrame(Frame frame)
        {
            _navigationService.ChangeFrame(frame);
        }

        public void NavigateToPage(Type page, Object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }
    }
}
