using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmDiffCapSize : Form {
        /// <summary>
        /// Resolution when the dialog opened; every way out but Continue puts the monitor back to
        /// this size.
        /// </summary>
        private int _currWidth, _currHeight;
        private int _rcmdWidth, _rcmdHeight;

        public frmDiffCapSize() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            _currWidth = Global.GetScrnWidth(Global.hRecMonitor);
            _currHeight = Global.GetScrnHeight(Global.hRecMonitor);
            _rcmdWidth = Global.ScrnInfo.rcmdWidth;
            _rcmdHeight = Global.ScrnInfo.rcmdHeight;

            lTitle.Text = lTitle.Text.Replace("%s", _rcmdWidth + "x" + _rcmdHeight);
            optCurrRes.Text = optCurrRes.Text.Replace("%s", _currWidth + "x" + _currHeight);
            optRcmdRes.Text = optRcmdRes.Text.Replace("%s", _rcmdWidth + "x" + _rcmdHeight);
        }

        /// <summary>
        /// Shows the dialog modally. OK comes only from Continue; every other way out gives Cancel.
        /// </summary>
        public static DialogResult ShowEx() {
            frmDiffCapSize frm = new frmDiffCapSize();
            return frm.ShowDialog();
        }

        private void SwitchRes(int width, int height) {
            // Skip the mode switch if the screen is already at this size.
            if (Global.GetScrnWidth(Global.hRecMonitor) == width
            && Global.GetScrnHeight(Global.hRecMonitor) == height) {
                return;
            }
            Global.ApplyRes(Global.hRecMonitor, width, height);
            Global.ChangeFormPosToPrimaryCenter(this);
        }

        private void optCurrRes_Click(object sender, EventArgs e) {
            SwitchRes(_currWidth, _currHeight);
        }

        private void optRcmdRes_Click(object sender, EventArgs e) {
            SwitchRes(_rcmdWidth, _rcmdHeight);
        }

        private void cmdContinue_Click(object sender, EventArgs e) {
            if (optRcmdRes.Checked) {
                SwitchRes(_rcmdWidth, _rcmdHeight);
            }
            else {
                SwitchRes(_currWidth, _currHeight);
            }
            DialogResult = DialogResult.OK;
        }

        private void frmDiffCapSize_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancel, the title bar or Alt+F4: restore the original size and report Cancel.
            if (DialogResult != DialogResult.OK) {
                SwitchRes(_currWidth, _currHeight);
                DialogResult = DialogResult.Cancel;
            }
        }
    }
}
