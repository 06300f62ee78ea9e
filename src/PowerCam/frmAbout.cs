/*
 * Shows the product name and fills the version label's %s placeholder with major.minor, after
 * Lang.FormCultureLanguage runs on the form.
 */
using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmAbout : Form {
        public frmAbout() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            lProduct.Text = Global.PRODUCT_NAME;
            lVersion.Text = lVersion.Text.Replace("%s", Global.PRODUCT_MAJOR_VERSION + "." + Global.PRODUCT_MINOR_VERSION);
        }
    }
}
