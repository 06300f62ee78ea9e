using System;
using System.IO;
using System.Windows.Forms;

namespace PowerCam {
    public partial class frmConfigTemplate : Form {
        public frmConfigTemplate() {
            InitializeComponent();
            Lang.FormCultureLanguage(this);

            // Each folder of the install folder's template folder is one web template.
            string templatePath = Global.AppPath + "\\" + "template";
            if (Directory.Exists(templatePath)) {
                foreach (string dir in Directory.GetDirectories(templatePath)) {
                    lstTemplate.Items.Add(Path.GetFileName(dir));
                }
            }
            lstTemplate.SelectedItem = Global.Fsp.Template;
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            if (lstTemplate.SelectedIndex >= 0) {
                Global.Fsp.Template = lstTemplate.SelectedItem.ToString();
                Global.CopyTemplate();
                // CopyTemplate saves the project only when it changes the template itself.
                Global.FspSaveInSingleProj();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
