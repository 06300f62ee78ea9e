using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmDevice : Form {
        public frmDevice() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            AVDevice[] audioAry = null;
            AVDevice[] videoAry = null;
            // The SDK lists the devices again after a reset, as StartEncoder does.
            FsApi.fsResetAVDevice();
            Global.GetDeviceAry(ref audioAry, "audio");
            Global.GetDeviceAry(ref videoAry, "video");
            FillDeviceList(cboAudio, audioAry, FsRegistry.GetSetting("configure", "audioDevice", ""));
            // No video device (an empty setting) records audio only.
            cboVideo.Items.Add(Lang.GetResource("frmDevice", "noDevice", "(None)"));
            FillDeviceList(cboVideo, videoAry, FsRegistry.GetSetting("configure", "videoDevice", ""));
        }

        private static void FillDeviceList(ComboBox cbo, AVDevice[] deviceAry, string savedName) {
            if (deviceAry != null) {
                foreach (AVDevice avd in deviceAry) {
                    cbo.Items.Add(avd.Name);
                    if (avd.Name == savedName) {
                        cbo.SelectedIndex = cbo.Items.Count - 1;
                    }
                }
            }
            // A device that is gone shows the first entry, which SetCurDevice falls back to.
            if (cbo.SelectedIndex < 0 && cbo.Items.Count > 0) {
                cbo.SelectedIndex = 0;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            // Global.SetDeviceFromReg reads the audio device from "audioDevice" and the video
            // device from "videoDevice".
            FsRegistry.SaveSetting("configure", "audioDevice", (cboAudio.SelectedIndex < 0) ? "" : cboAudio.SelectedItem.ToString());
            FsRegistry.SaveSetting("configure", "videoDevice", (cboVideo.SelectedIndex < 1) ? "" : cboVideo.SelectedItem.ToString());
            DialogResult = DialogResult.OK;
        }
    }
}
