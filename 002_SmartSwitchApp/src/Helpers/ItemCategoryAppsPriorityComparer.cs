using System.Collections.Generic;

using SmartSwitchApp.Core.Models;
using static SmartSwitchApp.Core.Models.BnRTypes;

namespace SmartSwitchApp.Helpers;

/// <summary>
/// Orders app result rows by the apps category's own sort order.
/// </summary>
public class ItemCategoryAppsPriorityComparer : IComparer<ItemBackedUp>
{
    public int Compare(ItemBackedUp x, ItemBackedUp y)
    {
        return SortCriteria[BnRCategory.Apps_Category].Compare(x.ItemType, y.ItemType);
    }
}
