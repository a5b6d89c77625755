/*
 * Three backup-and-restore result kinds, numbered implicitly from 0 to 2.
 */
namespace SmartSwitchApp.Core.Models;

public enum BnRResultType
{
    AppItem,
    LockedItem,
    BigFolderInfo
}
