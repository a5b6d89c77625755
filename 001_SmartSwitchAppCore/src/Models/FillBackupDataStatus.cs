/*
 * Backup loading outcomes, Successfully 0 through NotSupportEncryptData 5, in declaration order.
 */
namespace SmartSwitchApp.Core.Models
{
    public enum FillBackupDataStatus
    {
        Successfully,
        ErrorAppleNoData,
        ErrorNotSupport,
        ErrorBackupEncrypt,
        Error,
        NotSupportEncryptData
    }
}
