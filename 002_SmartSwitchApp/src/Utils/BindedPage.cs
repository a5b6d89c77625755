/*
 * Base page that resolves its view model through dependency injection when it is constructed, and
 * exposes it both as DataContext and as the typed ViewModel.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Models;
using SmartSwitchApp.Utils.Interfaces;

namespace SmartSwitchApp.Utils
{
    public class BindedPage<T> : Page, IBindedPage<T>
        where T : ViewModelBase
    {
        public virtual NavigationViewPaneDisplayMode NavigationViewPosition { get; set; } = NavigationViewPaneDisplayMode.Top;
        public BindedPage()
        {
            if (DataContext?.GetType() != typeof(T))
            {
                // Types that derive from TransientViewModel are resolved from the root provider,
                // and all others through the provider of App.Current.Scope.
                if (typeof(T).IsSubclassOf(typeof(TransientViewModel)))
                {
                    DataContext = App.Current.Services.GetService<T>();
                }
                else
                {
                    DataContext = App.Current.Scope.ServiceProvider.GetService<T>();
                }

                // GetService returns null for an unregistered type, which leaves ViewModel null.
                ViewModel = (T)DataContext;
            }
        }

        public virtual T ViewModel { get; private set; }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }
    }
}
