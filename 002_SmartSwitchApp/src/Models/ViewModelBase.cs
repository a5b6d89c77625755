/*
 * Base for navigation-aware observable view models: subclasses must implement both navigation
 * callbacks and may override the lifecycle hooks, which do nothing unless replaced.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using SmartSwitchApp.Contracts.ViewModels;

namespace SmartSwitchApp.Models
{
    public abstract class ViewModelBase : ObservableObject, INavigationAware
    {
        public abstract void OnNavigatedTo(object parameter);
        public abstract void OnNavigatedFrom();

        /// <summary>
        /// A non-virtual entry point that still dispatches to the overridden Initialize.
        /// </summary>
        protected void InitializeBase() => Initialize();
        protected virtual void Initialize() { }
        protected virtual void Uninitialize() { }
        protected virtual void RegisterHandlers() { }
        protected virtual void UnregisterHandlers() { }
    }
}
