using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Evaluation notice shown before recording once the evaluation has expired. Continue gives
    /// OK and the recording goes on; every other way out gives Cancel.
    /// </summary>
    public partial class frmTrialMsg : Form {
        public frmTrialMsg() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
        }
    }
}
