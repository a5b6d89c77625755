namespace SmartSwitchApp.Core.Models
{
	/// <summary>
	/// Root of the user settings, where the constructor creates every section so none of them is
	/// null after construction.
	/// </summary>
	public class AppSettings
	{
		public enum SettingTypes
		{
			BackupDefaultFolder,
		}
		/// <summary>
		/// Despite its type name, this section holds the default backup path.
		/// </summary>
		public GeneralSettings SettingGeneralSettings;// this is actually default BackupPath
		public RestoreView SettingRestoreView;
		public Update SettingUpdate;
		public WidrawalSetting SettingWidrawal;

		public AppSettings()
		{
			SettingGeneralSettings = new GeneralSettings();
			SettingRestoreView = new RestoreView();
			SettingUpdate = new Update();
			SettingWidrawal = new WidrawalSetting();
		}
	}

	public class GeneralSettings
	{
		/// <summary>
		/// Starts empty, so code reading it must treat an empty string as no folder chosen.
		/// </summary>
		public string DefaultBackupPath;

		public GeneralSettings()
		{
			DefaultBackupPath = string.Empty;
		}
	}

	public class RestoreView
	{
		/// <summary>
		/// Starts empty until a folder has been opened for restore.
		/// </summary>
		public string RecentlyOpenFolder;

		public RestoreView()
		{
			RecentlyOpenFolder = string.Empty;
		}
	}

	public class Update
	{
		/// <summary>
		/// Don't check update again(1.1.1)
		/// </summary>
		public string ReCheck;// dotcheck for newer version application 1.1.3
		/// <summary>
		/// newest version
		/// </summary>
		public string LastVersion;

		/// <summary>
		/// update alert window show timestamp
		/// </summary>
		public string NoticeTimeStamp;
		/// <summary>
		/// Don't check update again(1.1.1)
		/// </summary>
		public string NoticeReCheck;// dotcheck for newer version application 1.1.3

		/// <summary>
		/// Every field starts as an empty string rather than null, so readers can compare without a
		/// null check.
		/// </summary>
		public Update()
		{
			ReCheck = string.Empty;
			LastVersion = string.Empty;
			NoticeTimeStamp = string.Empty;
			NoticeReCheck = string.Empty;
		}
	}

	public class WidrawalSetting
	{
		public string WidrawalCheck;

		/// <summary>
		/// Starts empty, so the check is treated as unset until a value is written.
		/// </summary>
		public WidrawalSetting()
		{
			WidrawalCheck = string.Empty;
		}
	}
}
