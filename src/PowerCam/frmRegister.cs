using System;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmRegister : Form {
        /// <summary>
        /// Shows the licence that is registered (reg.bin, read by Global.RegisterFree).
        /// </summary>
        public frmRegister() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            lProduct.Text = Global.PRODUCT_NAME + " " + Global.PRODUCT_MAJOR_VERSION + "." + Global.PRODUCT_MINOR_VERSION;
            lOrganization.Text = Global.Organization;
        }
    }
}
