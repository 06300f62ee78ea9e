namespace PowerCam {
    partial class frmDevice {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lAudio = new System.Windows.Forms.Label();
            this.cboAudio = new System.Windows.Forms.ComboBox();
            this.lVideo = new System.Windows.Forms.Label();
            this.cboVideo = new System.Windows.Forms.ComboBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lAudio
            // 
            this.lAudio.AutoSize = true;
            this.lAudio.Location = new System.Drawing.Point(15, 17);
            this.lAudio.Name = "lAudio";
            this.lAudio.TabIndex = 0;
            this.lAudio.Text = "Audio device:";
            // 
            // cboAudio
            // 
            this.cboAudio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAudio.Location = new System.Drawing.Point(110, 13);
            this.cboAudio.Name = "cboAudio";
            this.cboAudio.Size = new System.Drawing.Size(205, 20);
            this.cboAudio.TabIndex = 1;
            // 
            // lVideo
            // 
            this.lVideo.AutoSize = true;
            this.lVideo.Location = new System.Drawing.Point(15, 49);
            this.lVideo.Name = "lVideo";
            this.lVideo.TabIndex = 2;
            this.lVideo.Text = "Video device:";
            // 
            // cboVideo
            // 
            this.cboVideo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVideo.Location = new System.Drawing.Point(110, 45);
            this.cboVideo.Name = "cboVideo";
            this.cboVideo.Size = new System.Drawing.Size(205, 20);
            this.cboVideo.TabIndex = 3;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(116, 84);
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
            this.cmdCancel.Location = new System.Drawing.Point(218, 84);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 28);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmDevice
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(330, 124);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cboVideo);
            this.Controls.Add(this.lVideo);
            this.Controls.Add(this.cboAudio);
            this.Controls.Add(this.lAudio);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDevice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Devices";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lAudio;
        private System.Windows.Forms.ComboBox cboAudio;
        private System.Windows.Forms.Label lVideo;
        private System.Windows.Forms.ComboBox cboVideo;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
