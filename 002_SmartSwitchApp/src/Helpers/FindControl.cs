/*
 * Visual-tree search helpers for WinUI elements, built on VisualTreeHelper. One method walks
 * upward through ancestors, and the others recurse depth-first through descendants in child-index
 * order. Each search stops at the first match, except the private collector, which gathers every
 * match into the list it is given. None of them keeps state between calls.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using System.Reflection;

namespace SmartSwitchApp.Helpers;

public static class FindControl
{
    /// <summary>
    /// The child itself is never tested; the search starts at its parent. It ends with null at the
    /// first ancestor that is not a FrameworkElement, including the tree root.
    /// </summary>
    public static T? FindParent<T>(this DependencyObject child, string parentName) where T : DependencyObject
    {
        if (child == null) return null;

        T? parent = null;
        var parentObject = VisualTreeHelper.GetParent(child);

        while (parentObject is FrameworkElement frameworkElement)
        {
            // A match needs both the exact Name and a type assignable to T; an ancestor with the
            // right name but the wrong type is skipped and the walk goes on upward.
            if (frameworkElement.Name == parentName && parentObject is T)
            {
                parent = (T)parentObject;
                break;
            }
            parentObject = VisualTreeHelper.GetParent(parentObject);
        }

        return parent;
    }

    /// <summary>
    /// Unlike the other searches, this one tests the starting element itself. The type check is
    /// exact equality with targetType, not inheritance, and a match is cast to T, so targetType
    /// must be T or derive from it.
    /// </summary>
    public static T? FindChild<T>(UIElement parent, Type targetType, string controlName) where T : FrameworkElement
    {
        if (parent == null) return null;

        if (parent.GetType() == targetType && ((T)parent).Name == controlName)
        {
            return (T)parent;
        }

        T? result = null;
        var childrenCount = VisualTreeHelper.GetChildrenCount(parent);

        for (int i = 0; i < childrenCount; i++)
        {
            var child = (UIElement)VisualTreeHelper.GetChild(parent, i);
            // The first child, in index order, whose subtree contains a match wins. That subtree
            // is then searched a second time to get the element.
            if (FindChild<T>(child, targetType, controlName) != null)
            {
                result = FindChild<T>(child, targetType, controlName);
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// The starting control is not tested. Within each child, that child is tested before its
    /// subtree. So a match deep under child 0 is returned before a direct match at child 1. The
    /// result is null when nothing matches.
    /// </summary>
    public static T? FindFirstChildOfType<T>(DependencyObject control) where T : DependencyObject
    {
        var childrenCount = VisualTreeHelper.GetChildrenCount(control);
        T? resultEl = default(T);

        for (var i = 0; i < childrenCount; i++)
        {
            var child = VisualTreeHelper.GetChild(control, i);

            if (child is T)
            {
                return (T)child;
            }
            else
            {
                resultEl = FindFirstChildOfType<T>(child);

                if (resultEl != null)
                {
                    break;
                }
            }
        }
        return resultEl;
    }

    /// <summary>
    /// Appends, in pre-order, every descendant whose type is T or a subclass of T. Matches are also
    /// recursed into, so nested matches are collected too.
    /// </summary>
    private static void FindChildren<T>(List<T> results, DependencyObject control) where T : DependencyObject
    {
        var childrenCount = VisualTreeHelper.GetChildrenCount(control);

        for (var i = 0; i < childrenCount; i++)
        {
            var child = VisualTreeHelper.GetChild(control, i);

            if (child.GetType().Equals(typeof(T)) || child.GetType().GetTypeInfo().IsSubclassOf(typeof(T)))
            {
                var childOfT = (T)child;
                results.Add(childOfT);
            }

            FindChildren<T>(results, child);
        }
    }
}
