/*
 * Describes one backup or restore record for display, keeping its date both as text and as a
 * DateTime. All setters go through the inherited SetProperty with their property name. Nothing is
 * initialized, so reference members start null and the two date fields stay independent.
 */
using System;
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Models
{
	/// <summary>
	/// Information about Backup process or restored data.
	/// </summary>
	public class BackupInfo : ListBaseItem
	{
		private string _name;
		private string _date;
		/// <summary>
		/// Separate from the string Date. Setting one does not update the other, so callers must
		/// keep them consistent.
		/// </summary>
		private DateTime _dateTime;
		private BackupType _type;
		private string _deviceName;
		/// <summary>
		/// A double, unlike the ulong sizes used by the category and app models. No unit is fixed
		/// by this class.
		/// </summary>
		private double _fileSize;
		private string _backupLocation;
		/// <summary>
		/// Starts null. Replacing the list passes through SetProperty, but Add or Remove on the
		/// existing list does not.
		/// </summary>
		private List<string> _itemList;
		private bool _isEnable;
		private string _description;

		/// <summary>
		/// File/Backup name.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(Name)); }
		}

		/// <summary>
		/// Backup/Restore date.
		/// </summary>
		public string Date
		{
			get { return _date; }
			set { SetProperty(ref _date, value, nameof(Date)); }
		}

		public DateTime DateTime
		{
			get { return _dateTime; }
			set { SetProperty(ref _dateTime, value, nameof(DateTime)); }
		}
		/// <summary>
		/// Information if data was backup or restored form device.
		/// </summary>
		public BackupType Type
		{
			get { return _type; }
			set { SetProperty(ref _type, value, nameof(Type)); }
		}

		public string DeviceName
		{
			get { return _deviceName; }
			set { SetProperty(ref _deviceName, value, nameof(DeviceName)); }
		}

		public string BackupLocation
		{
			get { return _backupLocation; }
			set { SetProperty(ref _backupLocation, value, nameof(BackupLocation)); }
		}

		public double FileSize
		{
			get { return _fileSize; }
			set { SetProperty(ref _fileSize, value, nameof(FileSize)); }
		}
		public List<string> ItemList
		{
			get { return _itemList; }
			set { SetProperty(ref _itemList, value, nameof(ItemList)); }
		}
		public bool IsEnable
		{
			get { return _isEnable; }
			set { SetProperty(ref _isEnable, value, nameof(IsEnable)); }
		}
		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, nameof(Description)); }
		}
	}
}
