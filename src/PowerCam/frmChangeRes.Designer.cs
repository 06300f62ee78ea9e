namespace PowerCam {
    partial class frmChangeRes {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lTitle = new System.Windows.Forms.Label();
            this.optCurrRes = new System.Windows.Forms.RadioButton();
            this.optMaxRes = new System.Windows.Forms.RadioButton();
            this.optRcmdRes = new System.Windows.Forms.RadioButton();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.AutoSize = true;
            this.lTitle.Location = new System.Drawing.Point(15, 13);
            this.lTitle.Name = "lTitle";
            this.lTitle.TabIndex = 0;
            this.lTitle.Text = "Screen resolution:";
            // 
            // optCurrRes
            // 
            this.optCurrRes.AutoSize = true;
            this.optCurrRes.Checked = true;
            this.optCurrRes.Location = new System.Drawing.Point(30, 36);
            this.optCurrRes.Name = "optCurrRes";
            this.optCurrRes.TabIndex = 1;
            this.optCurrRes.Text = "%s (current)";
            this.optCurrRes.UseVisualStyleBackColor = true;
            // 
            // optMaxRes
            // 
            this.optMaxRes.AutoSize = true;
            this.optMaxRes.Location = new System.Drawing.Point(30, 60);
            this.optMaxRes.Name = "optMaxRes";
            this.optMaxRes.TabIndex = 2;
            this.optMaxRes.Text = "%s (maximum)";
            this.optMaxRes.UseVisualStyleBackColor = true;
            // 
            // optRcmdRes
            // 
            this.optRcmdRes.AutoSize = true;
            this.optRcmdRes.Location = new System.Drawing.Point(30, 84);
            this.optRcmdRes.Name = "optRcmdRes";
            this.optRcmdRes.TabIndex = 3;
            this.optRcmdRes.Text = "%s (recommended)";
            this.optRcmdRes.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(86, 120);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(97, 28);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(188, 120);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 28);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmChangeRes
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(300, 160);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.optRcmdRes);
            this.Controls.Add(this.optMaxRes);
            this.Controls.Add(this.optCurrRes);
            this.Controls.Add(this.lTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeRes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Resolution";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lTitle;
        private System.Windows.Forms.RadioButton optCurrRes;
        private System.Windows.Forms.RadioButton optMaxRes;
        private System.Windows.Forms.RadioButton optRcmdRes;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
