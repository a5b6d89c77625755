// Stand-in for the WinUIEx package, which no registry here serves: the window extensions the
// window calls, done through the window's AppWindow.
using System;
using System.IO;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Windows.Graphics;

namespace WinUIEx
{
    public static class WindowExtensions
    {
        public static void CenterOnScreen(this Window window)
        {
            var appWindow = window.AppWindow;
            var area = DisplayArea.GetFromWindowId(appWindow.Id, DisplayAreaFallback.Nearest).WorkArea;
            appWindow.Move(new PointInt32(area.X + (area.Width - appWindow.Size.Width) / 2,
                                          area.Y + (area.Height - appWindow.Size.Height) / 2));
        }

        public static void Move(this Window window, int x, int y) => window.AppWindow.Move(new PointInt32(x, y));

        public static void SetIcon(this Window window, string iconPath) =>
            window.AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, iconPath));
    }
}
