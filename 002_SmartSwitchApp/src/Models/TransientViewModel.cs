/*
 * Unlike its base, this view model also calls Uninitialize each time the page is left, not only on
 * Dispose.
 */
namespace SmartSwitchApp.Models
{
    public abstract class TransientViewModel : ScopedViewModel
    {
        public override void OnNavigatedFrom()
        {
            UnregisterHandlers();
            Uninitialize();
        }

        public override void OnNavigatedTo(object parameter)
        {
            RegisterHandlers();
        }
    }
}
