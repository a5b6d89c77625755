/*
 * Represents one row of a CSV field mapping: the CSV column name, the collection of target fields
 * offered for it and the chosen index. SSPFields starts null and SelectedIndex starts at 0.
 */
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models
{
    public class CSVItems : ListBaseItem
    {
        private string _strCSVField;
        private ObservableCollection<CSVComboBoxItems> _sspFields = null;
        private int _selectedIndex;
        public string CSVField { get => _strCSVField; set { SetProperty(ref _strCSVField, value); } }
        public ObservableCollection<CSVComboBoxItems> SSPFields { get => _sspFields; set { SetProperty(ref _sspFields, value); } }
        public int SelectedIndex { get => _selectedIndex; set { SetProperty(ref _selectedIndex, value); } }
    }

}
