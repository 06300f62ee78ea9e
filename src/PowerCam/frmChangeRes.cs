/*
 * Offers the primary monitor's current, maximum and recommended resolutions as radio choices and
 * applies the chosen one on OK. The constructor fills each %s placeholder from Global; cmdOK_Click
 * then takes the checked size and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmChangeRes : Form {
        /// <summary>
        /// Read once at construction; OK compares against these, not a fresh reading.
        /// </summary>
        private int _currWidth, _currHeight;

        public frmChangeRes() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            // The primary monitor, as ApplyRes takes IntPtr.Zero.
            _currWidth = Global.GetScrnWidth(IntPtr.Zero);
            _currHeight = Global.GetScrnHeight(IntPtr.Zero);
            optCurrRes.Text = optCurrRes.Text.Replace("%s", _currWidth + "x" + _currHeight);
            optMaxRes.Text = optMaxRes.Text.Replace("%s", Global.ScrnInfo.maxWidth + "x" + Global.ScrnInfo.maxHeight);
            optRcmdRes.Text = optRcmdRes.Text.Replace("%s", Global.ScrnInfo.rcmdWidth + "x" + Global.ScrnInfo.rcmdHeight);
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            int width = _currWidth, height = _currHeight;
            if (optMaxRes.Checked) {
                width = Global.ScrnInfo.maxWidth;
                height = Global.ScrnInfo.maxHeight;
            }
            else if (optRcmdRes.Checked) {
                width = Global.ScrnInfo.rcmdWidth;
                height = Global.ScrnInfo.rcmdHeight;
            }
            // Choosing a size equal to the current one skips ApplyRes, yet the dialog still
            // returns OK.
            if (width != _currWidth || height != _currHeight) {
                Global.ApplyRes(IntPtr.Zero, width, height);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
