// Stand-in for the outside MessageBoxManager class (namespace Microsoft.Shell), which no package
// registry serves. Written from its callers: POPMessage in src/Serial/MainWindow.xaml.cs sets OK
// and Cancel, then wraps one MessageBox.Show in Register() and Unregister().
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Shell
{
    public static class MessageBoxManager
    {
        /// <summary>Text for the IDOK button of the next message box.</summary>
        public static string OK = "OK";
        /// <summary>Text for the IDCANCEL button of the next message box.</summary>
        public static string Cancel = "Cancel";

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private const int IDOK = 1;
        private const int IDCANCEL = 2;

        // Kept in a field so the delegate is not collected while the hook is set.
        private static HookProc hookProc = new HookProc(CbtHookProc);
        private static IntPtr hHook = IntPtr.Zero;

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        /// <summary>
        /// Hooks this thread (WH_CBT) so that the next message box gets OK and Cancel as its
        /// button texts when it is activated.
        /// </summary>
        public static void Register()
        {
            if (hHook == IntPtr.Zero)
            {
                hHook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
            }
        }

        /// <summary>
        /// Removes the hook set by Register.
        /// </summary>
        public static void Unregister()
        {
            if (hHook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hHook);
                hHook = IntPtr.Zero;
            }
        }

        private static IntPtr CbtHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode == HCBT_ACTIVATE)
            {
                // wParam is the window being activated: the message box.
                SetDlgItemText(wParam, IDOK, OK);
                SetDlgItemText(wParam, IDCANCEL, Cancel);
            }
            return CallNextHookEx(hHook, nCode, wParam, lParam);
        }
    }
}
