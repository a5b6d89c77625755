/*
 * Window sizing helpers for a WinUI window, built on AppWindow and Win32 calls. Each public call
 * first refreshes the shared static handle, AppWindow, presenter and display area from the window
 * passed in, so this cached state always belongs to the most recent window. SetMinWindowSize
 * replaces the window procedure with one that enforces a minimum tracking size, scaled by the
 * window's DPI, and forwards every message to the previous procedure. GetDisplayArea returns the
 * area cached by the last call and is null before any call.
 */
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Windows.Graphics;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using WinRT.Interop;

namespace SmartSwitchApp.Helpers;

public static class WindowHelper
{
    /// <summary>
    /// Static state shared by every method here and overwritten on each call to
    /// GetAppWindowAndPresenter.
    /// </summary>
    private static AppWindow? _appWindow;
    private static OverlappedPresenter? _presenter;
    private static DisplayArea? _displayArea;
    /// <summary>
    /// This field keeps the delegate alive, because native code holds only a function pointer to
    /// it; without it the garbage collector could collect the delegate while the window still calls
    /// it.
    /// </summary>
    private static WNDPROC? _newWndProc = null;
    /// <summary>
    /// The previous window procedure, which every message is passed on to after it is handled here.
    /// </summary>
    private static nint _oldWndProc = IntPtr.Zero;
    private static HWND _hWnd;

    private static double _minWidth;
    private static double _minHeight;
    
    /// <summary>
    /// Minimum size in units at 96 DPI; the window procedure scales these values to the window's
    /// current DPI.
    /// </summary>
    private const int MinWidth = 914;
    private const int MinHeight = 657;

    private static void GetAppWindowAndPresenter(Window window)
    {
        nint windowHandle = WindowNative.GetWindowHandle(window);
        _hWnd = (HWND)windowHandle;
        WindowId windowId = Win32Interop.GetWindowIdFromWindow(windowHandle);

        _appWindow = AppWindow.GetFromWindowId(windowId);
        _presenter = _appWindow.Presenter as OverlappedPresenter;
        // Nearest fallback gives a display area even when the window is not on any monitor.
        _displayArea = DisplayArea.GetFromWindowId(windowId, DisplayAreaFallback.Nearest);
    }

    /// <summary>
    /// AppWindow.Resize takes physical pixels, so the size is not DPI-scaled here. The method
    /// returns the window's DPI, raised to at least 96, when move is true, and returns 96
    /// otherwise.
    /// </summary>
    public static uint Resize(this Window window, int width = MinWidth, int height = MinHeight, bool move = true)
    {
        GetAppWindowAndPresenter(window);

        _appWindow.Resize(new SizeInt32(width, height));

        uint dpi = 96;
        if (move)
        {
            dpi = PInvoke.GetDpiForWindow(_hWnd);

            if (dpi < 96)
                dpi = 96;
        }
        return dpi;
    }

    public static void IsResizable(this Window window, bool value)
    {
        GetAppWindowAndPresenter(window);
        // The presenter is null when the window's presenter is not an OverlappedPresenter.
        _presenter!.IsResizable = value;
    }

    public static void SetMinWindowSize(this Window window)
    {
        GetAppWindowAndPresenter(window);

        _minWidth = MinWidth;
        _minHeight = MinHeight;

        // The delegate is stored in the static field before its pointer is taken, so it stays
        // reachable for as long as the window procedure is in place.
        _newWndProc = new WNDPROC(NewWindowProc);
        nint newWndProcPtr = Marshal.GetFunctionPointerForDelegate(_newWndProc);

        // SetWindowLongPtr returns the procedure it replaced, and that procedure is kept so
        // messages can be forwarded to it.
        _oldWndProc = PInvoke.SetWindowLongPtr(_hWnd, WINDOW_LONG_PTR_INDEX.GWLP_WNDPROC, newWndProcPtr);
    }

    private static LRESULT NewWindowProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam)
    {
        // 36 is WM_GETMINMAXINFO, which Windows sends to ask for the window's size limits while it
        // is sized or moved.
        const uint WM_GETMINMAXINFO = 36;
        if (Msg == WM_GETMINMAXINFO)
        {
            // The scale is the DPI relative to 96. At 144 DPI it is 1.5, so the minimum becomes
            // 1371 by 985, since 985.5 is truncated by the int cast.
            float scale = (float)PInvoke.GetDpiForWindow(hWnd) / 96f;
            
            MINMAXINFO mmi = Marshal.PtrToStructure<MINMAXINFO>(lParam);
            
            double minTotalWidth = _minWidth * scale;
            double minTotalHeight = _minHeight * scale;

            mmi.PtMinTrackSize.x = (int)minTotalWidth;
            mmi.PtMinTrackSize.y = (int)minTotalHeight;
            
            // The edited structure is written back into the memory lParam points to, which is
            // where Windows reads the limits from.
            Marshal.StructureToPtr(mmi, lParam, true);
        }
        // Every message, including the one edited above, still goes to the previous procedure so
        // that default handling keeps working.
        return PInvoke.CallWindowProc(Marshal.GetDelegateForFunctionPointer<WNDPROC>(_oldWndProc), hWnd, Msg, wParam, lParam);
    }

    public static DisplayArea? GetDisplayArea()
    {
        return _displayArea;
    }

    #region Structs
    /// <summary>
    ///     The MINMAXINFO structure contains information about a window's maximized size and position and its minimum and
    ///     maximum tracking size.
    /// </summary>
    private struct MINMAXINFO
    {
        /// <summary>
        /// The field order follows the Win32 MINMAXINFO layout so that PtrToStructure and
        /// StructureToPtr map PtMinTrackSize to the right offset.
        /// </summary>
        public POINT PtReserved;
        public POINT PtMaxSize;
        public POINT PtMaxPosition;
        public POINT PtMinTrackSize;
        public POINT PtMaxTrackSize;
    }

    /// <summary>
    ///     The POINT structure defines the x- and y- coordinates of a point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct POINT
    {
        public int x;
        public int y;

        /// <summary>
        /// Implicit conversions to and from System.Drawing.Point copy X and Y unchanged.
        /// </summary>
        public static implicit operator Point(POINT point)
        {
            return new Point(point.x, point.y);
        }

        public static implicit operator POINT(Point point)
        {
            return new POINT { x = point.X, y = point.Y };
        }
    }
    #endregion
}
