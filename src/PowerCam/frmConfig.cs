using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmConfig : Form {
        /// <summary>
        /// The frameRateLevel values StartEncoder reads, in the order of cboFrameRate.
        /// </summary>
        private static readonly string[] FRAME_RATE_LEVELS = { "best", "high", "medium", "low" };

        public frmConfig() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            // Each check box is named after its "configure" setting and holds its default in Tag.
            foreach (Control ctl in Controls) {
                CheckBox chk = ctl as CheckBox;
                if (chk != null) {
                    chk.Checked = (FsRegistry.GetSetting("configure", chk.Name, (string)chk.Tag) == "1");
                }
            }
            // An unknown level records at 10 fps, as "medium" does.
            int level = Array.IndexOf(FRAME_RATE_LEVELS, FsRegistry.GetSetting("configure", "frameRateLevel", "medium"));
            cboFrameRate.SelectedIndex = (level < 0) ? 2 : level;
            cboAudioBitrate.Text = FsRegistry.GetSetting("configure", "audioBitrate", "32");
            cboVideoSize.Text = FsRegistry.GetSetting("configure", "videoSize", "");
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            foreach (Control ctl in Controls) {
                CheckBox chk = ctl as CheckBox;
                if (chk != null) {
                    FsRegistry.SaveSetting("configure", chk.Name, chk.Checked ? "1" : "0");
                }
            }
            FsRegistry.SaveSetting("configure", "frameRateLevel", FRAME_RATE_LEVELS[cboFrameRate.SelectedIndex]);
            FsRegistry.SaveSetting("configure", "audioBitrate", cboAudioBitrate.Text.Trim());
            FsRegistry.SaveSetting("configure", "videoSize", cboVideoSize.Text.Trim());
            DialogResult = DialogResult.OK;
        }
    }
}
