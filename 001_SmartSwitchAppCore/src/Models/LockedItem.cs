/*
 * Wraps a single item type with default struct layout.
 */
namespace SmartSwitchApp.Core.Models;

public struct LockedItem
{
    public BnRTypes.ItemType ItemType;
}
