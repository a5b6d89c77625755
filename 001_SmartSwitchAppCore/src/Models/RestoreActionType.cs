/*
 * Restore source kinds, SSM 0 through Cloud 4, in declaration order.
 */
namespace SmartSwitchApp.Core.Models;

public enum RestoreActionType
{
    SSM,
    OLD,
    APPLE,
    ONE_FILE,
    Cloud
}
