using System;
using System.Drawing;
using System.Windows.Forms;

namespace PowerCam {
    public class VolumeBar {
        /// <summary>
        /// 21 segments: indexes 0-1 are yellow, 2-12 lime and 13-20 red.
        /// </summary>
        private PictureBox[] _picBoxAry = new PictureBox[21];

        public VolumeBar(Panel backPanel) {
            for (int i = 0; i < _picBoxAry.Length; ++i) {
                _picBoxAry[i] = new PictureBox();
                _picBoxAry[i].Visible = false;
                _picBoxAry[i].Parent = backPanel.Parent;
                _picBoxAry[i].BorderStyle = BorderStyle.Fixed3D;
                _picBoxAry[i].BringToFront();

                // For a 274 px panel, (274-64)/21 = 10, plus 4 gives 14 px. Neighbours overlap by
                // 1 px.
                _picBoxAry[i].Width = Convert.ToInt32((backPanel.Width - 64) / 21.0) + 4;
                _picBoxAry[i].Height = backPanel.Height;
                _picBoxAry[i].Top = backPanel.Top;
                if (i == 0) {
                    _picBoxAry[i].Left = backPanel.Left;
                }
                else {
                    _picBoxAry[i].Left = _picBoxAry[i - 1].Left + _picBoxAry[i - 1].Width - 1;
                }

                if (i < 2) {
                    _picBoxAry[i].BackColor = Color.Yellow;
                }
                else if (i < 13) {
                    _picBoxAry[i].BackColor = Color.Lime;
                }
                else {
                    _picBoxAry[i].BackColor = Color.Red;
                }
            }

            // The panel is resized to span the segments exactly. For 274: 20*13 + 14 = 274.
            backPanel.Width = (_picBoxAry[20].Left + _picBoxAry[20].Width) - backPanel.Left;
        }

        public void SetVolume(int value) {
            // The 0-100 value maps to lit segments, truncated, so 50 lights 10. Over 100 lights
            // all; negative lights none.
            int volumeValue = (int)(((double)value / 100.00) * _picBoxAry.Length);

            for (int i = 0; i < _picBoxAry.Length; ++i) {
                if (i < volumeValue) {
                    _picBoxAry[i].Visible = true;
                }
                else {
                    _picBoxAry[i].Visible = false;
                }
            }
        }
    }
}
