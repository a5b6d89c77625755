/*
 * Drives page navigation inside one Frame that ChangeFrame supplies and that is also handed to the
 * UI thread service. Navigate decides between navigating the current frame directly and publishing
 * a ChangeFrameAndPageEvent, by comparing the page attributes that IPageInformations returns for
 * the current and the target page. View models that implement INavigationAware hear
 * OnNavigatedFrom when their page is left and OnNavigatedTo from the frame's Navigated event,
 * which is then forwarded to this class's own Navigated event. ChangeFrame must run before any
 * Navigate call, since the public Navigate methods read _frame.DispatcherQueue with no null check.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;

using SmartSwitchApp.Contracts.ViewModels;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    public class NavigationService : INavigationService, IDependencyInjection
    {
        public event NavigatedEventHandler Navigated;

        public NavigationService(IEventAggregator eventAggregator, IPageInformations pageInformations, IUIThreadService uiThreadService)
        {
            _eventAggregator = eventAggregator;
            _pageInformations = pageInformations;
            _uiThreadService = uiThreadService;
        }

        public void ChangeFrame(Frame frame)
        {
            if (frame != null)
            {
                // Detaches from the old frame first, which also lets the old frame's DataContext
                // run OnNavigatedFrom, so the handler is never attached to two frames.
                UnregisterFrameEvents();
                // The incoming frame starts empty, so the next Navigate treats every page type as
                // different from the current content.
                frame.Content = null;
                _frame = frame;
                _uiThreadService.ChangeFrame(frame);

                RegisterFrameEvents();
            }
        }

        public bool CanGoBack => _frame != null && _frame.CanGoBack;

        public bool CanGoForward => _frame != null && _frame.CanGoForward;

        public bool BlockNavigation
        {
            get => _bBlockNavigation;
            set => _bBlockNavigation = value;
        }

        public bool GoBack()
        {
            if (CanGoBack)
            {
                // The view model is read before GoBack, because after it the frame shows the
                // previous page and GetPageViewModel would return that page's model.
                var viewModel = _frame.GetPageViewModel();
                _frame.GoBack();

                if (viewModel is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedFrom();
                }

                return true;
            }

            return false;
        }

        public bool GoForward()
        {
            if (CanGoForward)
            {
                _frame.GoForward();

                return true;
            }

            return false;
        }

        private bool Navigate(Type pageType, object parameter = null, NavigationTransitionInfo? infoOverride = null)
        {
            // Types that are null or not Page subclasses are rejected with false before the frame
            // is touched.
            if (pageType == null || !pageType.IsSubclassOf(typeof(Page)))
            {
                return false;
            }

            // Navigation happens when the page type differs, or when a non-null parameter differs
            // from the last one used. Example: the same page with a null parameter returns false;
            // the same page with a new parameter navigates again.
            if (_frame.Content?.GetType() != pageType || (parameter != null && !parameter.Equals(_lastParamUsed)))
            {
                var viewModel = _frame.GetPageViewModel();

                if (viewModel is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedFrom();
                }

                // An empty frame has null Content, so the old attribute comes back null; pages
                // never registered through AddPageAttribute also give null.
                _pageInformations.GetAttributeFromPage(_frame.Content?.GetType(), out var oldAttribute);
                _pageInformations.GetAttributeFromPage(pageType, out var newAttribute);

                bool changePageResult;

                // With no current view model, or with equal attributes (including null and null),
                // the frame navigates in place; only a change of attribute goes through the
                // shell-switching events.
                if (viewModel != null && oldAttribute != newAttribute)
                {
                    //Background Grid Color
                    if (_pageInformations.GetPageColorStyle(newAttribute, out var pageColorStyle))
                    {
                        _eventAggregator.Publish(new ChangePageBackgroundEvent() { PageBackgroundStyleName = pageColorStyle });
                    }

                    _pageInformations.GetShellPageToNavigate(newAttribute, out var shellPageType);
                    // The result is Publish's return value: true when any ChangeFrameAndPageEvent
                    // subscription exists, not whether the page actually changed. The parameter is
                    // not passed along on this path.
                    changePageResult = _eventAggregator.Publish(new ChangeFrameAndPageEvent() { TypeOfShellPage = shellPageType, TypeOfPage = pageType, InfoOverride = infoOverride });
                }
                else
                {
                    // When no transition is given, SuppressNavigationTransitionInfo is used, so
                    // in-frame page changes do not animate.
                    changePageResult = _frame.Navigate(pageType, parameter, infoOverride ?? new SuppressNavigationTransitionInfo());
                }

                if (changePageResult)
                {
                    // The parameter is recorded only on success, so a failed attempt with the same
                    // parameter can be retried.
                    _lastParamUsed = parameter;
                }

                return changePageResult;
            }

            return false;
        }
        public bool Navigate<T>(object parameter = null, NavigationTransitionInfo? infoOverride = null) where T : Page
        {
            var dispatcher = _frame.DispatcherQueue;
            if (dispatcher.HasThreadAccess)
            {
                return Navigate(typeof(T), parameter, infoOverride);
            }
            else
            {
                // Off the UI thread the call is queued, and the returned value only says whether
                // TryEnqueue accepted the work; the navigation result inside the lambda is
                // discarded.
                return dispatcher.TryEnqueue(() =>
                {
                    Navigate(typeof(T), parameter, infoOverride);
                });
            }
        }
        public bool NavigateToType(Type pageType, object parameter = null, NavigationTransitionInfo? infoOverride = null)
        {
            var dispatcher = _frame.DispatcherQueue;
            if (dispatcher.HasThreadAccess)
            {
                return Navigate(pageType, parameter, infoOverride);
            }
            else
            {
                return dispatcher.TryEnqueue(() =>
                {
                    Navigate(pageType, parameter, infoOverride);
                });
            }
        }

        private void RegisterFrameEvents()
        {
            if (_frame != null)
            {
                _frame.Navigated += Frame_Navigated;
            }
        }

        private void UnregisterFrameEvents()
        {
            if (_frame != null)
            {
                if (_frame.DataContext is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedFrom();
                }

                _frame.Navigated -= Frame_Navigated;
            }
        }

        /// <summary>
        /// Runs after every frame navigation, including GoBack and GoForward, giving the new page's
        /// view model its parameter before outside listeners see the event.
        /// </summary>
        private void Frame_Navigated(object sender, NavigationEventArgs e)
        {
            if (sender is Frame frame)
            {
                var dataContext = frame.GetPageViewModel();

                if (dataContext is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedTo(e.Parameter);
                }

                Navigated?.Invoke(sender, e);
            }
        }

        private object _lastParamUsed;
        private Frame _frame;

        private readonly IEventAggregator _eventAggregator;
        private readonly IPageInformations _pageInformations;
        private readonly IUIThreadService _uiThreadService;
        private bool _bBlockNavigation;
    }
}
