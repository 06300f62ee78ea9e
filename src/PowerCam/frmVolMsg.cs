using System;
using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Low-volume warning that Global.LowVolDetect shows during a recording; StopEncoder closes it.
    /// </summary>
    public partial class frmVolMsg : Form {
        public frmVolMsg() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            Close();
        }
    }
}
