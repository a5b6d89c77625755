/*
 * Describes one backup category entry for a device and a point in time, with the item types it
 * holds. Every setter goes through the inherited SetProperty with the property's name.
 */
using System;
using System.Collections.Generic;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Core.Models
{
	public class BackupCategoryDetail : ListBaseItem
	{
		private DateTime _dateTime;
		private string _deviceName;
		private BnRCategory _category;
		/// <summary>
		/// A SortedSet keeps item types unique and ordered by their underlying enum value. It
		/// starts null.
		/// </summary>
		private SortedSet<ItemType> _setItemType;

		public DateTime DateTime
		{
			get { return _dateTime; }
			set { SetProperty(ref _dateTime, value, nameof(DateTime)); }
		}

		public string DeviceName
		{
			get { return _deviceName; }
			set { SetProperty(ref _deviceName, value, nameof(DeviceName)); }
		}

		public BnRCategory Category
		{
			get { return _category; }
			set { SetProperty(ref _category, value, nameof(Category)); }
		}

		public SortedSet<ItemType> SetItemType
		{
			get { return _setItemType; }
			set { SetProperty(ref _setItemType, value, nameof(SetItemType)); }
		}
	}
}
