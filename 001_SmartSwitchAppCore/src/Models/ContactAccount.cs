/*
 * Records one contact account by name, with its item count, total size and whether it is
 * supported. Count and size start at 0, and every setter uses the inherited SetProperty.
 */
namespace SmartSwitchApp.Core.Models
{
    public class ContactAccount : ListBaseItem
    {
        private string _name;
        private int _count = 0;
        private ulong _size = 0;
        private bool _isSupported;
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public int Count { get => _count; set => SetProperty(ref _count, value); }
        public ulong Size { get => _size; set => SetProperty(ref _size, value); }
        public bool IsSupported { get => _isSupported; set => SetProperty(ref _isSupported, value); }
    }
}
