/*
 * Declares Win32 calls from user32.dll and tray helpers from cpputils.dll, and builds two routines
 * on them. ActivateExistingProcess stores the wanted title in the static appName and then runs
 * EnumWindows, which calls EnumWindowsCallback for each top-level window; any window whose text
 * equals that title is brought forward and sent SB_RESTORE_APP. GetSystemTrayHandle walks the
 * taskbar's child windows by class name. appName is shared static state, set before each
 * enumeration and read only by the callback.
 */
namespace Velbeza.Shared.Native
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class User32
    {
        public const int WM_SHOWWINDOW = 24;
        public const int WM_WINDOWPOSCHANGING = 70;
        public const UInt32 SWP_SHOWWINDOW = 64;
        public const int WM_USER = 1024;
        /// <summary>
        /// Application-defined message code one past WM_USER (1024 + 1 = 1025); what it does
        /// depends on the window procedure that receives it.
        /// </summary>
        public const int SB_RESTORE_APP = WM_USER + 1;

        [DllImport("user32.dll", EntryPoint="SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("user32.dll", EntryPoint="ShowWindow")]
        public static extern bool ShowWindow(IntPtr handle, int cmdShow);

        [DllImport("user32.dll", EntryPoint="GetWindowTitle")]
        public static extern bool GetWindowTitle(IntPtr handle, int cmdShow);

        [DllImport("user32.dll", EntryPoint="EnumWindows")]
        public static extern bool EnumWindows(EnumWindowsProc callback, int param);

        /// <summary>
        /// Signature EnumWindows calls back with; returning true lets enumeration go on to the next
        /// window.
        /// </summary>
        public delegate Boolean EnumWindowsProc(IntPtr handle, int param);

        [DllImport("user32.dll", EntryPoint="GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll", EntryPoint="GetWindowText")]
        public static extern int GetWindowText(IntPtr handle, StringBuilder title, int count);

        [DllImport("user32.dll", EntryPoint="FindWindowEx")]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll", EntryPoint="GetWindowRect")]
        public static extern bool GetWindowRect(IntPtr handle, out Rect rect);

        [DllImport("user32.dll", EntryPoint="SendMessage")]
        public static extern IntPtr SendMessage(IntPtr handle, UInt32 message, IntPtr wParam, IntPtr lParam);

        [DllImport("cpputils.dll", EntryPoint="GetTrayIconCoords")]
        public static extern void GetTrayIconCoords(out int x, out int y);

        [DllImport("cpputils.dll", EntryPoint="GetTrayWindow")]
        public static extern IntPtr GetTrayWindow();

        [DllImport("cpputils.dll", EntryPoint="CreateTrayTooltip")]
        public static extern IntPtr CreateTrayTooltip();

        [DllImport("cpputils.dll", EntryPoint="DestroyTrayTooltip")]
        public static extern void DestroyTrayTooltip();

        [DllImport("cpputils.dll", EntryPoint="SetTooltipTitle", CharSet=CharSet.Unicode)]
        public static extern void SetTooltipTitle(int icon, string text);

        [DllImport("cpputils.dll", EntryPoint="SetTrayTooltipText", CharSet=CharSet.Unicode)]
        public static extern bool SetTrayTooltipText(string text);

        /// <summary>
        /// EnumWindows hands the callback only an int, so the title to match is passed through this
        /// field instead.
        /// </summary>
        private static string appName;

        /// <summary>
        /// Windows with no text (GetWindowText returns 0) are skipped. The buffer holds 256
        /// characters including the terminator, so at most 255 are compared, and the match is exact
        /// and case-sensitive. Returning true every time means all windows with a matching title
        /// are activated, not just the first.
        /// </summary>
        private static bool EnumWindowsCallback(IntPtr handle, int param)
        {
            StringBuilder title = new StringBuilder(256);

            if (GetWindowText(handle, title, 256) > 0)
            {
                if (title.ToString() == appName)
                {
                    SetForegroundWindow(handle);
                    SendMessage(handle, SB_RESTORE_APP, IntPtr.Zero, IntPtr.Zero);
                }
            }

            return true;
        }

        public static void ActivateExistingProcess(string appTitle)
        {
            appName = appTitle;
            User32.EnumWindowsProc enumProc = new User32.EnumWindowsProc(User32.EnumWindowsCallback);

            User32.EnumWindows(enumProc, 0);
        }

        public static IntPtr GetSystemTrayHandle()
        {
            // Searches Shell_TrayWnd, then TrayNotifyWnd, then SysPager, then ToolbarWindow32,
            // each among the children of the handle found before it and taking the first match. If
            // any level is not found, IntPtr.Zero comes back, so callers must check for it.
            IntPtr winHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", null);



            if (winHandle != IntPtr.Zero)
            {
                winHandle = FindWindowEx(winHandle, IntPtr.Zero, "TrayNotifyWnd", null);

                if (winHandle != IntPtr.Zero)
                {
                    winHandle = FindWindowEx(winHandle, IntPtr.Zero, "SysPager", null);

                    if (winHandle != IntPtr.Zero)
                    {
                        return FindWindowEx(winHandle, IntPtr.Zero, "ToolbarWindow32", null);
                    }
                }
            }

            return IntPtr.Zero;
        }
    }
}
