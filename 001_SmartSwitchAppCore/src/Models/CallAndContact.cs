/*
 * Pairs a CallAndContactsSaveType value, starting at its default, with a description string; both
 * setters go through the inherited SetProperty.
 */
namespace SmartSwitchApp.Core.Models
{
    public class CallAndContact : ListBaseItem
    {
        private CallAndContactsSaveType _saveType = default;
        private string _description;
        public CallAndContactsSaveType SaveType { get => _saveType; set => SetProperty(ref _saveType, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
    }
}
