/*
 * Storage location kind; None is zero and is the default.
 */
namespace SmartSwitchApp.DataTypes.Enums;
public enum StorageTypes
{
    None,
    Internal,
    External
}
