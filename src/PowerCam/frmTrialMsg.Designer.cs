namespace PowerCam {
    partial class frmTrialMsg {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lMsg = new System.Windows.Forms.Label();
            this.cmdContinue = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMsg
            // 
            this.lMsg.Location = new System.Drawing.Point(15, 15);
            this.lMsg.Name = "lMsg";
            this.lMsg.Size = new System.Drawing.Size(400, 70);
            this.lMsg.TabIndex = 0;
            this.lMsg.Text = "The evaluation period has expired. You can still record, but the recording is marked as made with an expired evaluation and some publishing commands are not available. Please register to remove these limits.\r\nContinue recording?";
            // 
            // cmdContinue
            // 
            this.cmdContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdContinue.Location = new System.Drawing.Point(216, 95);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(97, 28);
            this.cmdContinue.TabIndex = 1;
            this.cmdContinue.Text = "Continue";
            this.cmdContinue.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(318, 95);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 28);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmTrialMsg
            // 
            this.AcceptButton = this.cmdContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(430, 135);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.lMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrialMsg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Evaluation expired";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lMsg;
        private System.Windows.Forms.Button cmdContinue;
        private System.Windows.Forms.Button cmdCancel;
    }
}
