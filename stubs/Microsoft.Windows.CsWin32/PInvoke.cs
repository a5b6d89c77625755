// Stand-in for the Windows.Win32 code that the Microsoft.Windows.CsWin32 source generator would
// write, which no registry here serves: the user32 calls and handle types Helpers/WindowHelper.cs uses.
using System.Runtime.InteropServices;

namespace Windows.Win32
{
    public static class PInvoke
    {
        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern uint GetDpiForWindow(Foundation.HWND hwnd);

        // 32-bit user32 has no SetWindowLongPtrW: there the pointer fits SetWindowLongW.
        public static nint SetWindowLongPtr(Foundation.HWND hWnd, UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong)
            => nint.Size == 8 ? SetWindowLongPtrW(hWnd, nIndex, dwNewLong) : SetWindowLongW(hWnd, nIndex, (int)dwNewLong);

        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern nint SetWindowLongPtrW(Foundation.HWND hWnd, UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong);

        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern int SetWindowLongW(Foundation.HWND hWnd, UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "CallWindowProcW", ExactSpelling = true)]
        public static extern Foundation.LRESULT CallWindowProc(UI.WindowsAndMessaging.WNDPROC lpPrevWndFunc, Foundation.HWND hWnd,
            uint Msg, Foundation.WPARAM wParam, Foundation.LPARAM lParam);
    }
}

namespace Windows.Win32.Foundation
{
    /// <summary>
    /// Unlike the generated HWND, this one has no implicit conversion back to nint, no Null and no
    /// IsNull.
    /// </summary>
    public readonly struct HWND
    {
        public readonly nint Value;
        public HWND(nint value) => Value = value;
        public static explicit operator HWND(nint value) => new(value);
    }

    /// <summary>
    /// Unlike the generated LRESULT, this struct has no conversions to or from nint.
    /// </summary>
    public readonly struct LRESULT
    {
        public readonly nint Value;
    }

    public readonly struct WPARAM
    {
        public readonly nuint Value;
    }

    public readonly struct LPARAM
    {
        public readonly nint Value;
        public static implicit operator nint(LPARAM value) => value.Value;
    }
}

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    public delegate Foundation.LRESULT WNDPROC(Foundation.HWND param0, uint param1, Foundation.WPARAM param2, Foundation.LPARAM param3);

    public enum WINDOW_LONG_PTR_INDEX
    {
        GWLP_WNDPROC = -4,
    }
}
