using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmLargeCapSize : Form {
        /// <summary>
        /// Set only by the Continue and Cancel buttons, so FormClosing can tell their close apart
        /// from a title-bar close and restore the resolution only for the latter.
        /// </summary>
        private bool _doCloseForm = false;
        private int _currWidth, _currHeight;
        private int _rcmdWidth, _rcmdHeight;
        /// <summary>
        /// Resolution when the dialog opened; Cancel and any other close put the monitor back to
        /// this size.
        /// </summary>
        private int m_oriWidth, m_oriHeight;
        private string _lang = "en";

        public frmLargeCapSize() {
            InitializeComponent();

            // Only the first line is read. If the file is missing or empty, the language stays
            // "en".
            if (File.Exists(Global.AppPath + "\\help\\lang.txt")) {
                StreamReader objFile = new StreamReader(Global.AppPath + "\\help\\lang.txt");
                string line = objFile.ReadLine();
                if (line != null) {
                    _lang = line.Trim();
                }
                objFile.Close();
            }
            // Any language value not listed here gets the English sample images.
            switch (_lang) {
                case "cht":
                    picHighRes.Image = PowerCam.Properties.Resources.HiRes_TW;
                    picLowRes.Image = PowerCam.Properties.Resources.LoRes_TW;
                    break;
                case "en":
                    picHighRes.Image = PowerCam.Properties.Resources.HiRes_EN;
                    picLowRes.Image = PowerCam.Properties.Resources.LoRes_EN;
                    break;
                case "chs":
                    picHighRes.Image = PowerCam.Properties.Resources.HiRes_CN;
                    picLowRes.Image = PowerCam.Properties.Resources.LoRes_CN;
                    break;
                default:
                    picHighRes.Image = PowerCam.Properties.Resources.HiRes_EN;
                    picLowRes.Image = PowerCam.Properties.Resources.LoRes_EN;
                    break;
            }

            Lang.FormCultureLanguage(this);

            _currWidth = Global.GetScrnWidth(Global.hRecMonitor);
            _currHeight = Global.GetScrnHeight(Global.hRecMonitor);

            m_oriWidth = _currWidth;
            m_oriHeight = _currHeight;

            // 2073600 is 1920 x 1080. Only above that pixel count is a supported lower mode looked
            // up, and then _currWidth/_currHeight can differ from the original size.
            if ((_currWidth * _currHeight > 2073600)) {
                Global.FindMaxSupportRes(Global.hRecMonitor, m_oriWidth, m_oriHeight, ref _currWidth, ref _currHeight);
            }

            // Returning here leaves the labels unfilled and the recommended size unset.
            if ((_currWidth == 0)
            || (_currHeight == 0)) {
                MessageBox.Show("EverCam cannot get monitor resolution. Please report this error to EverCam developer.");
                return;
            }

            _rcmdWidth = Global.ScrnInfo.rcmdWidth;
            _rcmdHeight = Global.ScrnInfo.rcmdHeight;

            // Outside PPT recording, or with a nonzero area mode, the labels are not filled in or
            // laid out.
            if (Global.Recorder != "PPT" && Global.RecAreaMode != RecMode.FullScreen) {
                return;
            }

            lLowRes.Text = lLowRes.Text.Replace("%s", _rcmdWidth + "x" + _rcmdHeight);
            // Keep the localized "(current)" wording only when the size is really the original
            // one. A substituted size shows just its numbers.
            if ((m_oriWidth == _currWidth)
            && (m_oriHeight == _currHeight)) {
                optCurrRes.Text = optCurrRes.Text.Replace("%s", _currWidth + "x" + _currHeight);
            }
            else {
                optCurrRes.Text = _currWidth + "x" + _currHeight;
            }
            optRcmdRes.Text = optRcmdRes.Text.Replace("%s", _rcmdWidth + "x" + _rcmdHeight);

            // The positions depend on the new text widths, so they must be set after the texts
            // change. Each option sits 25 px after the previous control.
            optCurrRes.Left = (lSetRes.Left + lSetRes.Width) + 25;
            optRcmdRes.Left = (optCurrRes.Left + optCurrRes.Width) + 25;
            lStretchTip.Left = optCurrRes.Left;
        }

        /// <summary>
        /// Shows the dialog modally. OK comes only from Continue; every other way out gives Cancel.
        /// </summary>
        public static DialogResult ShowEx() {
            using (frmLargeCapSize frm = new frmLargeCapSize()) {
                return frm.ShowDialog();
            }
        }

        private void cmdContinue_Click(object sender, EventArgs e) {
            if (optCurrRes.Checked) {
                // The recommended option was already applied when it was clicked, so only the
                // current option may need re-applying here.
                if (Global.GetScrnWidth(Global.hRecMonitor) != _currWidth
                || Global.GetScrnHeight(Global.hRecMonitor) != _currHeight) {
                    Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
                }
            }

            // Must be set before Close so FormClosing does not undo the chosen resolution.
            _doCloseForm = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e) {
            if (Global.GetScrnWidth(Global.hRecMonitor) != m_oriWidth
            || Global.GetScrnHeight(Global.hRecMonitor) != m_oriHeight) {
                Global.ApplyRes(Global.hRecMonitor, m_oriWidth, m_oriHeight);
            }

            _doCloseForm = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void optCurrRes_Click(object sender, EventArgs e) {
            if ((lStretchTip.Visible == true)) {
                lStretchTip.Visible = false;
            }

            // Skip the mode switch if the screen is already at this size.
            if (Global.GetScrnWidth(Global.hRecMonitor) == _currWidth
            && Global.GetScrnHeight(Global.hRecMonitor) == _currHeight) {
                return;
            }
            Global.ApplyRes(Global.hRecMonitor, _currWidth, _currHeight);
            // The screen size changed, so the dialog is centered again.
            Global.ChangeFormPosToPrimaryCenter(this);
        }

        private void optRcmdRes_Click(object sender, EventArgs e) {
            float _currRate;
            float _rcmdRate;

            // For example, 1920/1080 ≈ 1.78 and 1024/768 ≈ 1.33, so the tip is shown. The floats
            // are compared exactly.
            _currRate = (float)_currWidth / _currHeight;
            _rcmdRate = (float)_rcmdWidth / _rcmdHeight;

            // 比例不同才需要顯示Tip
            if ((_currRate != _rcmdRate)) {
                lStretchTip.Visible = true;
            }

            if (Global.GetScrnWidth(Global.hRecMonitor) == _rcmdWidth
            && Global.GetScrnHeight(Global.hRecMonitor) == _rcmdHeight) {
                return;
            }
            Global.ApplyRes(Global.hRecMonitor, _rcmdWidth, _rcmdHeight);
            Global.ChangeFormPosToPrimaryCenter(this);
        }

        private void frmLargeCapSize_FormClosing(object sender, FormClosingEventArgs e) {
            // Closed by the title bar or Alt+F4: restore the original size and report Cancel.
            if (_doCloseForm == false) {
                if (Global.GetScrnWidth(Global.hRecMonitor) != m_oriWidth
                || Global.GetScrnHeight(Global.hRecMonitor) != m_oriHeight) {
                    Global.ApplyRes(Global.hRecMonitor, m_oriWidth, m_oriHeight);
                }
                DialogResult = DialogResult.Cancel;
            }
        }

    }
}
