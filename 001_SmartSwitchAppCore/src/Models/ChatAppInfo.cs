/*
 * Bindable chat app entry whose icon path, name and description are each stored through the
 * inherited SetProperty with its own name.
 */
namespace SmartSwitchApp.Core.Models
{
	public class ChatAppInfo : ListBaseItem
	{
		private string _iconPath;
		private string _name;
		private string _description;
		public string IconPath
		{
			get { return _iconPath; }
			set { SetProperty(ref _iconPath, value, nameof(IconPath)); }
		}
		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(Name)); }
		}
		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, nameof(Description)); }
		}
	}
}
