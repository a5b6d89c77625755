namespace SmartSwitchApp.DataTypes.Enums;
/// <summary>
/// Names the operation in progress, backup or restore.
/// </summary>
public enum BnRActionType
{
    Backup,
    Restore
}
