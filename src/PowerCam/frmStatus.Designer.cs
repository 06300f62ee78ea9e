namespace PowerCam {
    partial class frmStatus {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lMsg.Name = "lMsg";
            this.lMsg.TabIndex = 0;
            this.lMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 60);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lMsg;
    }
}
