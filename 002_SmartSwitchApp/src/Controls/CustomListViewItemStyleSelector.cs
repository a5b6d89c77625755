/*
 * Picks one of four styles for a ListView item by its position, so that the first, middle, last
 * and only items can look different. The last-item style is used only when the item itself has an
 * IsLastItem property that reads true, found by reflection, so item types opt in without a shared
 * base class.
 */
using System.Reflection;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SmartSwitchApp.Controls;

class CustomListViewItemStyleSelector : StyleSelector
{
    public Style FirstItemStyle { get; set; }
    public Style MiddleItemStyle { get; set; }
    public Style LastItemStyle { get; set; }
    public Style OneItemStyle { get; set; }
    protected override Style SelectStyleCore(
        object item, DependencyObject container)
    {
        var listView = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
        if (listView != null && item != null)
        {
            var itemIndex = listView.IndexFromContainer(container);
            bool isLastItem = false;
            try
            {
                // A missing property skips the read; a non-bool or null value makes the unboxing
                // cast throw, which the catch turns into false.
                if (listView.Items[itemIndex].GetType().GetProperty("IsLastItem") != null)
                    isLastItem = (bool)listView.Items[itemIndex].GetType().GetProperty("IsLastItem").GetValue(listView.Items[itemIndex]);
            }
            catch
            {
                isLastItem = false;
            }

            // Order matters: a single item gets OneItemStyle before the index tests. With three
            // items, index 0 is first, and index 2 gets LastItemStyle only if IsLastItem is true,
            // otherwise MiddleItemStyle.
            if (listView.Items.Count == 1)
                return OneItemStyle;
            else if (itemIndex == 0)
                return FirstItemStyle;
            else if (itemIndex == listView.Items.Count - 1 && isLastItem)
                return LastItemStyle;
            else
                return MiddleItemStyle;
        }
        // Null items, and containers that are not in a ListView, fall back to the base selector.
        return base.SelectStyleCore(item, container);
    }
}
