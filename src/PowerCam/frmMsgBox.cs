using System;
using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Message box with an optional "Do not show again" check box. Modal on the calling thread,
    /// so it also works from Global's timer thread.
    /// </summary>
    public partial class frmMsgBox : Form {
        private frmMsgBox(string msg, bool showCheckBox) {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
            Text = Global.MsgTitle;
            lMsg.Text = msg;
            chkNotShow.Visible = showCheckBox;
        }

        public static void ShowEx(string msg) {
            frmMsgBox frm = new frmMsgBox(msg, false);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Shows msg with the check box; notShowAgain returns whether it was checked.
        /// </summary>
        public static void ShowEx(string msg, ref bool notShowAgain) {
            frmMsgBox frm = new frmMsgBox(msg, true);
            frm.chkNotShow.Checked = notShowAgain;
            frm.ShowDialog();
            notShowAgain = frm.chkNotShow.Checked;
            frm.Dispose();
        }
    }
}
