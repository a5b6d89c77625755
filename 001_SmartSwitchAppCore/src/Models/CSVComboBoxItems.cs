namespace SmartSwitchApp.Core.Models
{
    /// <summary>
    /// One choice of a CSV mapping drop-down: a field name, and whether it may still be picked.
    /// </summary>
    public class CSVComboBoxItems : ListBaseItem
    {
        private bool _isSelectable = true;

        public CSVComboBoxItems(string strItem)
        {
            StrItem = strItem;
        }

        public string StrItem { get; }
        public bool IsSelectable { get => _isSelectable; set => SetProperty(ref _isSelectable, value); }
    }
}
