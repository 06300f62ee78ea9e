using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Black cover for the screen beside the capture area; Global places it with SetBounds.
    /// </summary>
    public partial class frmMask : Form {
        public frmMask() {
            InitializeComponent();
        }

        // The slide show keeps the keyboard while the masks are shown.
        protected override bool ShowWithoutActivation {
            get { return true; }
        }
    }
}
