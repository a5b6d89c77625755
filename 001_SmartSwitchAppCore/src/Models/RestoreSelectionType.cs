/*
 * Restore-selection completion events, numbered 0 to 3 by position.
 */
namespace SmartSwitchApp.Core.Models;

public enum RestoreSelectionType
{
    FillSelectedBackupDataCompleted,
    LoadBackupHistoryListCompleted,
    AddBackupHistoryCompleted,
    LoadManualFileInfoCompleted
}
