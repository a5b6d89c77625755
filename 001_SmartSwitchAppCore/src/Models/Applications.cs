/*
 * Holds bindable data for apps shown in a backup: each Application carries display fields, counts
 * and sizes, plus optional secure-folder entries, an APK list with OBB files, and an adaptive
 * item. Display fields store into private fields through the inherited SetProperty, which is
 * passed the property's own name. Numeric and reference members are plain auto-properties instead.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models
{
	/// <summary>
	/// Contains an info about Apps and the apps packages data
	/// </summary>
	public class Application : ListBaseItem
	{
		private string _iconPath;
		private string _name;
		private string _description;
		private bool _enable;
		private string _buttonType;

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

		/// <summary>
		/// Plain auto-property. Like Count, Size, ItemType and the members below, setting it does
		/// not pass through SetProperty.
		/// </summary>
		public AppType AppType { get; set; }

		/// <summary>
		/// not Apk count its apk+system data count
		/// </summary>
		public int Count { get; set; }

		/// <summary>
		/// not Apk size its Apk size+system data size
		/// </summary>
		public ulong Size { get; set; }

		public BnRTypes.ItemType ItemType { get; set; }

		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, nameof(Description)); }
		}

		public bool Enable
		{
			get { return _enable; }
			set { SetProperty(ref _enable, value, nameof(Enable)); }
		}

		public string ButtonType
		{
			get { return _buttonType; }
			set { SetProperty(ref _buttonType, value, nameof(ButtonType)); }
		}

		/// <summary>
		/// Not initialized here, so it stays null until a caller assigns a collection.
		/// </summary>
		public ObservableCollection<Securefolder> SecureFolders { get; set; }

		public ApkList ApkFile { get; set; }

		public AdaptiveItem AdaptiveItem { get; set; }
	}

	public class Securefolder : ListBaseItem
	{
		private string _iconPath;
		private string _name;
		private ulong _size;
		private bool _enable;
		/// <summary>
		/// Public field rather than property, so assignments have no SetProperty path.
		/// </summary>
		public AppType AppType;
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
		public ulong Size
		{
			get { return _size; }
			set { SetProperty(ref _size, value, nameof(Size)); }
		}
		public bool Enable
		{
			get { return _enable; }
			set { SetProperty(ref _enable, value, nameof(Enable)); }
		}
		public string PackageName { get; set; }
		public List<SecurefolderCategoryItem> CategoryItems { get; set; }
	}

	/// <summary>
	/// Groups an APK wrapper with its OBB files. Both start null because no constructor sets them.
	/// </summary>
	public class ApkList
	{
		public ApkListWrapper apkListWrapper { get; set; }
		public Obbfiles[] ObbFiles { get; set; }
	}
}
