/*
 * Gathers everything chosen for one backup run, from the target folder and selected items to
 * files, APKs and native pointers. The constructor gives every member a non-null default, so
 * callers can append without null checks.
 */
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Models
{
	public class BackupSelectionData
	{
		public string BackupFolderPath { get; set; }

		/// <summary>
		/// the items for backup
		/// </summary>
		public List<BnRSelectedItem> BackupSelectedItems { get; set; }

		public CallAndContactsSaveType ContactSaveType { get; set; }

		public MessagePeriodsItem Period { get; set; }

		public List<SFile> AllSelectedFiles { get; set; }
		public List<ApkListWrapper> Apks { get; set; }
		public List<SecurefolderCategoryItem> SecureFolderCategories { get; set; }
		public List<AdaptiveItem> AdaptiveItems { get; set; }
		/// <summary>
		/// Only holds native-sized pointer values. No cleanup of them happens in this class.
		/// </summary>
		public List<nint> AllocatedPtrs { get; set; }

		public string StrWatchBackupIds { get; set; }//comma seperated with (, ) 

		/// <summary>
		/// // normal or image or video or music or document
		/// </summary>
		public List<BnRMediaStorageType> BnrMediaStorageType { get; set; }

		/// <summary>
		/// Initialized inline, so it is already set before the constructor body runs.
		/// </summary>
		public List<string> IMApps { get; set; } = new List<string>();

		public BackupSelectionData()
		{
			BackupFolderPath = "";
			BackupSelectedItems = new List<BnRSelectedItem>();
			ContactSaveType = CallAndContactsSaveType.OnlySpbm;
			Period = new MessagePeriodsItem();
			AllSelectedFiles = new List<SFile>();
			Apks = new List<ApkListWrapper>();
			SecureFolderCategories = new List<SecurefolderCategoryItem>();
			AdaptiveItems = new List<AdaptiveItem>();
			AllocatedPtrs = new List<nint>();
			StrWatchBackupIds = string.Empty;
			BnrMediaStorageType = new List<BnRMediaStorageType>();
		}
	}
}
