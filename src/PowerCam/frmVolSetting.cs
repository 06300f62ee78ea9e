using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmVolSetting : Form {
        private const uint WM_ECODER_VOLUME = 1143;
        private VolumeBar _volBar;
        /// <summary>
        /// Kept in a field so the collector does not free the procedure the SDK calls.
        /// </summary>
        private WndProcDelegate _volWndProc;
        private IntPtr _oldWndProc = IntPtr.Zero;

        public frmVolSetting() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
            _volBar = new VolumeBar(pnlVolume);
        }

        /// <summary>
        /// Shows the dialog modally. OK goes on recording; every other way out gives Cancel.
        /// </summary>
        public static DialogResult ShowEx() {
            frmVolSetting frm = new frmVolSetting();
            return frm.ShowDialog();
        }

        private void frmVolSetting_Load(object sender, EventArgs e) {
            // The meter needs the chosen microphone opened, as StartEncoder does before recording.
            FsApi.fsResetAVDevice();
            Global.SetDeviceFromReg(true);
            FsApi.EncoderInitDevice();
            // The SDK sends WM_ECODER_VOLUME to the window procedure, so the form is subclassed.
            _volWndProc = new WndProcDelegate(VolWndProc);
            _oldWndProc = WinApi.SetWindowLong(Handle, (int)WindowLongIndex.GWL_WINDOWPROC, _volWndProc);
            FsApi.SetVolumeMeter(Handle);
        }

        private IntPtr VolWndProc(IntPtr hWnd, UInt32 uMsg, IntPtr wParam, IntPtr lParam) {
            if (uMsg == WM_ECODER_VOLUME) {
                _volBar.SetVolume(wParam.ToInt32());
                return IntPtr.Zero;
            }
            return WinApi.CallWindowProc(_oldWndProc, hWnd, uMsg, wParam, lParam);
        }

        private void frmVolSetting_FormClosed(object sender, FormClosedEventArgs e) {
            FsApi.SetVolumeMeter(IntPtr.Zero);
            WinApi.SetWindowLong(Handle, (int)WindowLongIndex.GWL_WINDOWPROC, _oldWndProc);
            FsApi.EncoderCloseDevice();
        }
    }
}
