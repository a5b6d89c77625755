namespace SmartSwitchApp.DataTypes.Enums;
/// <summary>
/// Names the operation in progress, backup or restore; None (-1) when neither runs.
/// </summary>
public enum BnRActionType
{
    None = -1,
    Backup,
    Restore
}
