using System;

using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;

using SmartSwitchApp.Core.IServices;

namespace SmartSwitchApp.Services.Interfaces;

/// <summary>
/// Navigation wrapper around one swappable Frame. ChangeFrame must be called before Navigate or
/// NavigateToType, because both throw InvalidOperationException when no frame is set. While
/// BlockNavigation is true, every navigation request returns false, so callers must check the
/// returned value rather than assume the page changed. NavigateToType also returns false for types
/// that are not Page. GoBack and GoForward report whether history existed, and Navigated is raised
/// after the frame moves.
/// </summary>
public interface INavigationService : IDependencyInjection
{
    /// <summary>
    /// Invoked when <see cref="Frame"/> has navigated.
    /// </summary>
    event NavigatedEventHandler Navigated;

    /// <summary>
    /// Gets a value indicating whether gets if there is at least one previous entry in back navigation history.
    /// </summary>
    bool CanGoBack { get; }

    /// <summary>
    /// Gets a value indicating whether gets if there is at least one forward entry in forward navigation history.
    /// </summary>
    bool CanGoForward { get; }

    /// <summary>
    /// Gets or sets a value indicating whether <see cref="INavigationService"/> is blocking navigation.
    /// When set to <c>true</c> the service will return <c>false</c> on all nagivation requests.
    /// When <see cref="Navigate"/> is blocked by this flag, it may result in a false return value.
    /// </summary>
    bool BlockNavigation { get; set; }

    /// <summary>
    /// Changes the frame used by this navigation service.
    /// </summary>
    /// <param name="frame">The frame to change to.</param>
    void ChangeFrame(Frame frame);

    /// <summary>
    /// GoBack on current Frame.
    /// Returns true if there is at least one entry in back navigation history.
    /// </summary>
    bool GoBack();

    /// <summary>
    /// GoForward on current Frame.
    /// Returns true if there is at least one entry in forward navigation history.
    /// </summary>
    bool GoForward();

    /// <summary>
    /// Navigate to a specified page with navigation transition info.
    /// Returns false if <see cref="BlockNavigation"/> is <c>true</c>.
    /// </summary>
    /// <typeparam name="T">Page to navigate to.</typeparam>
    /// <param name="parameter">Optional parameter to pass to <see cref="Page.OnNavigatedTo(NavigationEventArgs)"/>.</param>
    /// <param name="infoOverride">Optional transition info to override the page's default animate.</param>
    /// <returns>True if was possible to navigate, false otherwise.</returns>
    /// <exception cref="InvalidOperationException">Frame to navigate has't been set.</exception>
    bool Navigate<T>(object parameter = null, NavigationTransitionInfo infoOverride = null)
    where T : Page;

    /// <summary>
    /// Navigate to a specified Page.
    /// Returns false if <see cref="BlockNavigation"/> is <c>true</c> or <paramref name="pageType"/> is not a valid <see cref="Page"/>.
    /// </summary>
    /// <param name="pageType">Page type to navigate to.</param>
    /// <param name="parameter">Optional parameter to pass to <see cref="Page.OnNavigatedTo(NavigationEventArgs)"/>.</param>
    /// <param name="infoOverride">Optional transition info to override the page's default animate.</param>
    /// <returns>True if was possible to navigate, false otherwise.</returns>
    /// <exception cref="InvalidOperationException">Frame to navigate has't been set.</exception>
    bool NavigateToType(Type pageType, object parameter = null, NavigationTransitionInfo infoOverride = null);
}
