/*
 * Bundles a backup data item with an integer status and error text.
 */
namespace SmartSwitchApp.Core.Models
{
	public class AddBackupHistoryResult
	{
		public BackupDataItem ItemData { get; set; }
		public int Status { get; set; }
		public string ErrorMessage { get; set; }

	}
}
