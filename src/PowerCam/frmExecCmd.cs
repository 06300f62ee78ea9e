using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace PowerCam {
    /// <summary>
    /// Runs one of the programs in the install folder and waits for it to end, showing a small
    /// "running" window that keeps the messages pumping.
    /// </summary>
    public partial class frmExecCmd : Form {
        private Process _proc;

        private frmExecCmd(Process proc, string exe) {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
            // The name after the last separator; callers join the folder with a backslash.
            lRunning.Text = lRunning.Text.Replace("%s", exe.Substring(exe.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
            _proc = proc;
        }

        public static void Start(string exe, string args) {
            if (!File.Exists(exe)) {
                MessageBox.Show(Lang.GetResource("frmExecCmd", "msgNotFound", "Cannot find %s!").Replace("%s", exe), Global.MsgTitle);
                return;
            }
            // Mono on Unix splits the argument string by shell rules, where a backslash escapes
            // the next character: doubled, each backslash reaches the program as on Windows.
            if (Environment.OSVersion.Platform == PlatformID.Unix) {
                args = args.Replace("\\", "\\\\");
            }
            using (Process proc = Process.Start(exe, args)) {
                frmExecCmd frm = new frmExecCmd(proc, exe);
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        private void tmrWait_Tick(object sender, EventArgs e) {
            if (_proc.HasExited) {
                tmrWait.Enabled = false;
                Close();
            }
        }
    }
}
