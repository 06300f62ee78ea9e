/*
 * Shows a small borderless, topmost, 60% opaque window near the bottom-right screen corner with
 * the time since it loaded, as "REC h:mm:ss". The constructor places it from the desktop
 * resolution. Load starts a stopwatch and both timers, and closing stops the watch.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace SymeRex
{
    public partial class frmRecStatus : Form
    {
        [DllImport("gdi32")]
        private static extern int GetDeviceCaps(int hdc, int nIndex);

        [DllImport("User32.dll")]
        private static extern int GetWindowDC(int hWnd);

        [DllImport("User32.dll")]
        public static extern int GetDesktopWindow();

        [DllImport("User32.dll")]
        private static extern int ReleaseDC(int hWnd, int hDC);

        [DllImport("user32.dll")]
        public static extern void mouse_event(long dwFlags, long dx, long dy, long cButtons, long dwExtraInfo);

        /// <summary>
        /// The watch is assigned only in Load, so the closing handler relies on Load having run
        /// first.
        /// </summary>
        private Stopwatch watch;
        private int _formWidth = 69;
        private int _formHeight = 16;

        public frmRecStatus()
        {
            this.InitializeComponent();
            // The resolution comes from the desktop window's device context, which is released
            // straight after the two reads.
            int hdc = SymeRex.frmRecStatus.GetWindowDC(SymeRex.frmRecStatus.GetDesktopWindow());
            int screenWidth = SymeRex.frmRecStatus.GetDeviceCaps(hdc, PowerCam.WinApi.HORZRES);
            int screenHeight = SymeRex.frmRecStatus.GetDeviceCaps(hdc, PowerCam.WinApi.VERTRES);
            SymeRex.frmRecStatus.ReleaseDC(SymeRex.frmRecStatus.GetDesktopWindow(), hdc);
            base.WindowState = FormWindowState.Normal;
            this.BackColor = Color.White;
            base.Opacity = 0.6;
            this.labelRecTime.Visible = true;
            base.TopMost = true;
            // The window is kept 10 pixels in from the right and bottom edges: on a 1920x1080
            // screen, Left = 1920 - 69 - 10 = 1841 and Top = 1080 - 16 - 10 = 1054.
            base.Left = screenWidth - this._formWidth - 10;
            base.Top = screenHeight - this._formHeight - 10;
        }

        private void frmRecStatus_Load(object sender, EventArgs e)
        {
            base.Width = this._formWidth;
            base.Height = this._formHeight;
            this.watch = new Stopwatch();
            this.watch.Start();
            this.timerFocus.Enabled = true;
            this.timerClock.Enabled = true;
        }

        private void frmRecStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.watch.Stop();
        }

        private void timerClock_Tick(object sender, EventArgs e)
        {
            // An elapsed time of 1 h 2 min 5 s shows as "REC 1:02:05". Whole days are not part of
            // the "h" field. The 500 ms interval keeps the seconds at most half a second behind.
            this.labelRecTime.Text = "REC " + this.watch.Elapsed.ToString(@"h\:mm\:ss");
        }

        private void timerFocus_Tick(object sender, EventArgs e)
        {
            // Disabling the timer in its own tick makes it fire just once, about 450 ms after
            // Load.
            this.timerFocus.Enabled = false;
        }
    }
}
