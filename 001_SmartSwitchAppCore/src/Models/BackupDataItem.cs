using SmartSwitchApp.Core.Models.Multimedia;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models
{
	/// <summary>
	/// Contains an info about Data Items for Backup process
	/// </summary>
	public class BackupDataItem : ListBaseItem
	{
		private string _path;
		private string _name;
		private string _date;
		private string _dataMode;
		private string _userInputName;
		private BackupDataType _dataType;
		private bool _isApple;
		private bool _isOldMode;
		private bool _isRemoved;
		private bool _isResetState;
		public string Path
		{
			get { return _path; }
			set { SetProperty(ref _path, value, nameof(Path)); }
		}
		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(Name)); }
		}
		public string Date
		{
			get { return _date; }
			set { SetProperty(ref _date, value, nameof(Date)); }
		}
		public string DataMode
		{
			get { return _dataMode; }
			set { SetProperty(ref _dataMode, value, nameof(DataMode)); }
		}
		public string UserInputName
		{
			get { return _userInputName; }
			set { SetProperty(ref _userInputName, value, nameof(UserInputName)); }
		}
		public BackupDataType DataType
		{
			get { return _dataType; }
			set { SetProperty(ref _dataType, value, nameof(DataType)); }
		}
		public bool IsApple
		{
			get { return _isApple; }
			set { SetProperty(ref _isApple, value, nameof(IsApple)); }
		}
		public bool IsOldMode
		{
			get { return _isOldMode; }
			set { SetProperty(ref _isOldMode, value, nameof(IsOldMode)); }
		}

		public bool IsRemoved
		{
			get { return _isRemoved; }
			set { SetProperty(ref _isRemoved, value, nameof(IsRemoved)); }
		}

		public bool IsResetState
		{
			get { return _isResetState; }
			set { SetProperty(ref _isResetState, value, nameof(IsResetState)); }
		}

		/// <summary>
		/// IsLoaded raises no change notification, unlike the flags above it, so the view does not
		/// see it change.
		/// </summary>
		public bool IsLoaded { get; set; }
		/// <summary>
		/// All avilable(true) and unselectable(false) categories from UI categories and device categories
		/// </summary>
		public ObservableCollection<BackupCategoryItem> BackupCategoryItems { get; set; }
		/// <summary>
		/// All avilable(true) and unselectable(false) categories from device categories
		/// </summary>
		public List<int> ListBnRSupportedItems { get; set; }
		/// <summary>
		/// Contains info about contacts of all accounts
		/// </summary>
		public ObservableCollection<ContactAccount> ContactItems { get; set; }
		/// <summary>
		/// Contains a list of messages per period
		/// </summary>
		public ObservableCollection<Message> MessagePeriods { get; set; }
		/// <summary>
		/// These collections and dictionaries are null until filled, so callers must check them
		/// before use.
		/// </summary>
		public ObservableCollection<Application> Applications { get; set; }
		/// <summary>
		/// Dictionary of watch data group by package name
		/// </summary>
		public Dictionary<string, ObservableCollection<Wearable>> Wearables { get; set; }

		/// <summary>
		/// Dictionary of settings data group by package name
		/// </summary>
		public Dictionary<string, ObservableCollection<Setting>> Settings { get; set; }

		/// <summary>
		/// contain each backup files pathes from obtained wdx, Support of MultiMedia categories
		/// </summary>
		public Dictionary<BnRTypes.BnRCategory, BackupMultiMediaInfo> Multimedia { get; set; }
	}
}
