// Stand-in for the Samsung.OneUI.WinUI control library (see Controls.cs): its extension methods.
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Samsung.OneUI.WinUI.Utils.Extensions
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Colours the caption buttons of a window that draws into its title bar for the theme.
        /// </summary>
        public static void SetAdjustBar(this Window window, ElementTheme theme)
        {
            var titleBar = window.AppWindow.TitleBar;
            var foreground = theme == ElementTheme.Dark ? Colors.White : Colors.Black;
            titleBar.ButtonBackgroundColor = Colors.Transparent;
            titleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
            titleBar.ButtonForegroundColor = foreground;
        }
    }

    public static class ListViewBaseExtensions
    {
        /// <summary>
        /// The ScrollViewer of the list's template, or null before the template is applied.
        /// </summary>
        public static ScrollViewer GetScrollViewer(this ListViewBase listView) => FindScrollViewer(listView);

        private static ScrollViewer FindScrollViewer(DependencyObject element)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var found = child as ScrollViewer ?? FindScrollViewer(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
