/*
 * Abstract base for category result detail pages, fixing BindedPage's type argument to
 * CategoryResultDetailPageViewModel.
 */
using Microsoft.UI.Xaml.Navigation;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Restore.Result;

namespace SmartSwitchApp.Views.Restore.Result
{
    public abstract class AbstractCategoryResultDetailPage : BindedPage<CategoryResultDetailPageViewModel>
    {
        /// <summary>
        /// Adds no setup beyond calling the parameterless base constructor.
        /// </summary>
        protected AbstractCategoryResultDetailPage() : base()
        {
        }
    }
}
