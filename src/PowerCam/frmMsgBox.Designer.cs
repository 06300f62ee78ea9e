namespace PowerCam {
    partial class frmMsgBox {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lMsg = new System.Windows.Forms.Label();
            this.chkNotShow = new System.Windows.Forms.CheckBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.Location = new System.Drawing.Point(15, 15);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(350, 70);
            this.lMsg.TabIndex = 0;
            // 
            // chkNotShow
            // 
            this.chkNotShow.AutoSize = true;
            this.chkNotShow.Location = new System.Drawing.Point(15, 97);
            this.chkNotShow.Name = "chkNotShow";
            this.chkNotShow.Size = new System.Drawing.Size(120, 16);
            this.chkNotShow.TabIndex = 1;
            this.chkNotShow.Text = "Do not show again";
            this.chkNotShow.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(268, 92);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(97, 28);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // frmMsgBox
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(380, 132);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkNotShow);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMsgBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lMsg;
        private System.Windows.Forms.CheckBox chkNotShow;
        private System.Windows.Forms.Button cmdOK;
    }
}
