namespace PowerCam {
    partial class frmExecCmd {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lRunning = new System.Windows.Forms.Label();
            this.tmrWait = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lRunning
            // 
            this.lRunning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lRunning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lRunning.Name = "lRunning";
            this.lRunning.TabIndex = 0;
            this.lRunning.Text = "Running %s ...";
            this.lRunning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrWait
            // 
            this.tmrWait.Enabled = true;
            this.tmrWait.Interval = 200;
            this.tmrWait.Tick += new System.EventHandler(this.tmrWait_Tick);
            // 
            // frmExecCmd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 60);
            this.Controls.Add(this.lRunning);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmExecCmd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lRunning;
        private System.Windows.Forms.Timer tmrWait;
    }
}
