using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PowerCam
{
    // System-wide keyboard hook (WH_KEYBOARD_LL): raises KeyDown and KeyUp for every key typed
    public class KeyboardHook
    {
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        private IntPtr hHook = IntPtr.Zero;
        // Held here so that the callback handed to Windows is not collected
        private WinApi.HookProc hookProc;

        public void Start()
        {
            if (hHook != IntPtr.Zero)
            {
                return;
            }
            hookProc = new WinApi.HookProc(HookCallback);
            hHook = WinApi.SetWindowsHookEx(WinApi.WH_KEYBOARD_LL, hookProc, WinApi.GetModuleHandle(null), 0);
        }

        public void Stop()
        {
            if (hHook != IntPtr.Zero)
            {
                WinApi.UnhookWindowsHookEx(hHook);
                hHook = IntPtr.Zero;
            }
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int msg = wParam.ToInt32();
                // lParam points to a KBDLLHOOKSTRUCT, whose first field is the virtual key code
                KeyEventArgs e = new KeyEventArgs((Keys)Marshal.ReadInt32(lParam));
                if ((msg == WinApi.WM_KEYDOWN || msg == WinApi.WM_SYSKEYDOWN) && KeyDown != null)
                {
                    KeyDown(this, e);
                }
                else if ((msg == WinApi.WM_KEYUP || msg == WinApi.WM_SYSKEYUP) && KeyUp != null)
                {
                    KeyUp(this, e);
                }
                if (e.Handled)
                {
                    return (IntPtr)1;
                }
            }
            return WinApi.CallNextHookEx(hHook, nCode, wParam, lParam);
        }
    }
}
