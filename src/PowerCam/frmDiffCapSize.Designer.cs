namespace PowerCam {
    partial class frmDiffCapSize {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lTitle = new System.Windows.Forms.Label();
            this.frameSetRes = new System.Windows.Forms.GroupBox();
            this.optCurrRes = new System.Windows.Forms.RadioButton();
            this.optRcmdRes = new System.Windows.Forms.RadioButton();
            this.cmdContinue = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.frameSetRes.SuspendLayout();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.Location = new System.Drawing.Point(15, 13);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(400, 60);
            this.lTitle.TabIndex = 0;
            this.lTitle.Text = "This project was recorded at the recommended resolution %s. Recording at another resolution makes the media blurred and shaky. Switch to %s before recording?";
            // 
            // frameSetRes
            // 
            this.frameSetRes.Controls.Add(this.optRcmdRes);
            this.frameSetRes.Controls.Add(this.optCurrRes);
            this.frameSetRes.Location = new System.Drawing.Point(15, 78);
            this.frameSetRes.Name = "frameSetRes";
            this.frameSetRes.Size = new System.Drawing.Size(400, 70);
            this.frameSetRes.TabIndex = 1;
            this.frameSetRes.TabStop = false;
            this.frameSetRes.Text = "Resolution";
            // 
            // optCurrRes
            // 
            this.optCurrRes.AutoSize = true;
            this.optCurrRes.Checked = true;
            this.optCurrRes.Location = new System.Drawing.Point(20, 20);
            this.optCurrRes.Name = "optCurrRes";
            this.optCurrRes.Size = new System.Drawing.Size(148, 16);
            this.optCurrRes.TabIndex = 0;
            this.optCurrRes.TabStop = true;
            this.optCurrRes.Text = "%s (current)";
            this.optCurrRes.UseVisualStyleBackColor = true;
            this.optCurrRes.Click += new System.EventHandler(this.optCurrRes_Click);
            // 
            // optRcmdRes
            // 
            this.optRcmdRes.AutoSize = true;
            this.optRcmdRes.Location = new System.Drawing.Point(20, 44);
            this.optRcmdRes.Name = "optRcmdRes";
            this.optRcmdRes.Size = new System.Drawing.Size(142, 16);
            this.optRcmdRes.TabIndex = 1;
            this.optRcmdRes.Text = "%s (recommended)";
            this.optRcmdRes.UseVisualStyleBackColor = true;
            this.optRcmdRes.Click += new System.EventHandler(this.optRcmdRes_Click);
            // 
            // cmdContinue
            // 
            this.cmdContinue.Location = new System.Drawing.Point(216, 160);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(97, 28);
            this.cmdContinue.TabIndex = 2;
            this.cmdContinue.Text = "Continue";
            this.cmdContinue.UseVisualStyleBackColor = true;
            this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(318, 160);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 28);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmDiffCapSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(430, 200);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.frameSetRes);
            this.Controls.Add(this.lTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiffCapSize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Important!";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDiffCapSize_FormClosing);
            this.frameSetRes.ResumeLayout(false);
            this.frameSetRes.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lTitle;
        private System.Windows.Forms.GroupBox frameSetRes;
        private System.Windows.Forms.RadioButton optCurrRes;
        private System.Windows.Forms.RadioButton optRcmdRes;
        private System.Windows.Forms.Button cmdContinue;
        private System.Windows.Forms.Button cmdCancel;
    }
}
