/*
 * Bindable description of an app for backup or restore, with ID, name, description and alert flag
 * routed through SetProperty.
 */
namespace SmartSwitchApp.Core.Models
{
	public class BnRApp : ListBaseItem
	{
		private string _appID;
		private string _name;
		private string _description;
		private bool _hasAlert;

		public string AppID
		{
			get { return _appID; }
			set { SetProperty(ref _appID, value, nameof(AppID)); }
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
		/// <summary>
		/// Size and ItemType are plain auto-properties, so setting them skips SetProperty.
		/// </summary>
		public double Size { get; set; }
		public BnRTypes.ItemType ItemType { get; set; }
		public bool HasAlert
		{
			get { return _hasAlert; }
			set { SetProperty(ref _hasAlert, value, nameof(HasAlert)); }
		}
	}
}
