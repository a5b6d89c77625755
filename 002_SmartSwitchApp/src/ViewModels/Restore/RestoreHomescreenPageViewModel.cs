/*
 * Holds the text and back navigation for the restore page of home screen data, which has no item
 * selection or event publishing. The description is built by joining three localized strings with
 * single spaces, and going back is handed to the navigation service.
 */
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreHomescreenPageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private string _categoryDescription;


        public RestoreHomescreenPageViewModel(
            INavigationService navigationService
            )
        {
            InitializeBase();
            _navigationService = navigationService;
        }

        /// <summary>
        /// Overrides the ScopedViewModel hook; the description is set here rather than in the
        /// constructor.
        /// </summary>
        protected override void Initialize()
        {
            CategoryDescription = "MSG_HomescreenDescription2".GetLocalized() + " " + "MSG_HomeScreen_Tooltip".GetLocalized() +
                                  " " + "MSG_HomescreenDescription3".GetLocalized();
        }

        public virtual void NavigateGoBack()
        {
            _navigationService.GoBack();
        }

        public string CategoryDescription
        {
            get => _categoryDescription;
            set
            {
                SetProperty(ref _categoryDescription, value);
            }
        }
    }
}
