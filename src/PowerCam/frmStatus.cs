using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Small borderless "please wait" window; callers Show, Refresh and Close it around long work.
    /// </summary>
    public partial class frmStatus : Form {
        public frmStatus(string msg) {
            InitializeComponent();
            lMsg.Text = msg;
        }
    }
}
