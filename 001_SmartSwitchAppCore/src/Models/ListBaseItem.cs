using CommunityToolkit.Mvvm.ComponentModel;

namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// Base of every list row: the check state, the last-row flag and the focus flag the item
    /// templates bind, each raising a change notice.
    /// </summary>
    public class ListBaseItem : ObservableObject, ICloneable
    {
        private bool _selected;
        private bool _isLastItem;
        private bool _isFocused;

        public bool Selected { get => _selected; set => SetProperty(ref _selected, value); }
        public bool IsLastItem { get => _isLastItem; set => SetProperty(ref _isLastItem, value); }
        public bool IsFocused { get => _isFocused; set => SetProperty(ref _isFocused, value); }

        /// <summary>
        /// A copy of the row, for a snapshot the screen can go back to.
        /// </summary>
        public virtual object Clone() => MemberwiseClone();
    }
}
