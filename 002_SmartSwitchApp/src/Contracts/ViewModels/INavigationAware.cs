/*
 * Declares two callbacks: one takes a navigation parameter on arrival, the other runs on leaving.
 */
namespace SmartSwitchApp.Contracts.ViewModels;
internal interface INavigationAware
{
    void OnNavigatedTo(object parameter);

    void OnNavigatedFrom();
}
