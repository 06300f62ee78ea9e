namespace PowerCam {
    partial class frmConfig {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.chkAutoRecord = new System.Windows.Forms.CheckBox();
            this.chkSkipPres = new System.Windows.Forms.CheckBox();
            this.chkStartPen = new System.Windows.Forms.CheckBox();
            this.chkShowRecStatus = new System.Windows.Forms.CheckBox();
            this.chkLowVolDetect = new System.Windows.Forms.CheckBox();
            this.chkSetVolBefRec = new System.Windows.Forms.CheckBox();
            this.chkSldRgnOnly = new System.Windows.Forms.CheckBox();
            this.chkEnableHotKey = new System.Windows.Forms.CheckBox();
            this.chkRecSystemAudio = new System.Windows.Forms.CheckBox();
            this.chkLayeredWin = new System.Windows.Forms.CheckBox();
            this.chkTrialPromote = new System.Windows.Forms.CheckBox();
            this.msgExpire = new System.Windows.Forms.CheckBox();
            this.lFrameRate = new System.Windows.Forms.Label();
            this.cboFrameRate = new System.Windows.Forms.ComboBox();
            this.lAudioBitrate = new System.Windows.Forms.Label();
            this.cboAudioBitrate = new System.Windows.Forms.ComboBox();
            this.lVideoSize = new System.Windows.Forms.Label();
            this.cboVideoSize = new System.Windows.Forms.ComboBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkAutoRecord
            // 
            this.chkAutoRecord.AutoSize = true;
            this.chkAutoRecord.Location = new System.Drawing.Point(15, 13);
            this.chkAutoRecord.Name = "chkAutoRecord";
            this.chkAutoRecord.TabIndex = 0;
            this.chkAutoRecord.Tag = "0";
            this.chkAutoRecord.Text = "Record every slide show automatically";
            this.chkAutoRecord.UseVisualStyleBackColor = true;
            // 
            // chkSkipPres
            // 
            this.chkSkipPres.AutoSize = true;
            this.chkSkipPres.Location = new System.Drawing.Point(15, 35);
            this.chkSkipPres.Name = "chkSkipPres";
            this.chkSkipPres.TabIndex = 1;
            this.chkSkipPres.Tag = "0";
            this.chkSkipPres.Text = "Skip the index entries of slides shown for less than 2 seconds";
            this.chkSkipPres.UseVisualStyleBackColor = true;
            // 
            // chkStartPen
            // 
            this.chkStartPen.AutoSize = true;
            this.chkStartPen.Location = new System.Drawing.Point(15, 57);
            this.chkStartPen.Name = "chkStartPen";
            this.chkStartPen.TabIndex = 2;
            this.chkStartPen.Tag = "0";
            this.chkStartPen.Text = "Start the slide show with the pen";
            this.chkStartPen.UseVisualStyleBackColor = true;
            // 
            // chkShowRecStatus
            // 
            this.chkShowRecStatus.AutoSize = true;
            this.chkShowRecStatus.Location = new System.Drawing.Point(15, 79);
            this.chkShowRecStatus.Name = "chkShowRecStatus";
            this.chkShowRecStatus.TabIndex = 3;
            this.chkShowRecStatus.Tag = "0";
            this.chkShowRecStatus.Text = "Show the recording time while recording";
            this.chkShowRecStatus.UseVisualStyleBackColor = true;
            // 
            // chkLowVolDetect
            // 
            this.chkLowVolDetect.AutoSize = true;
            this.chkLowVolDetect.Location = new System.Drawing.Point(15, 101);
            this.chkLowVolDetect.Name = "chkLowVolDetect";
            this.chkLowVolDetect.TabIndex = 4;
            this.chkLowVolDetect.Tag = "1";
            this.chkLowVolDetect.Text = "Warn when the input volume is low";
            this.chkLowVolDetect.UseVisualStyleBackColor = true;
            // 
            // chkSetVolBefRec
            // 
            this.chkSetVolBefRec.AutoSize = true;
            this.chkSetVolBefRec.Location = new System.Drawing.Point(15, 123);
            this.chkSetVolBefRec.Name = "chkSetVolBefRec";
            this.chkSetVolBefRec.TabIndex = 5;
            this.chkSetVolBefRec.Tag = "1";
            this.chkSetVolBefRec.Text = "Check the volume before the first recording";
            this.chkSetVolBefRec.UseVisualStyleBackColor = true;
            // 
            // chkSldRgnOnly
            // 
            this.chkSldRgnOnly.AutoSize = true;
            this.chkSldRgnOnly.Location = new System.Drawing.Point(15, 145);
            this.chkSldRgnOnly.Name = "chkSldRgnOnly";
            this.chkSldRgnOnly.TabIndex = 6;
            this.chkSldRgnOnly.Tag = "1";
            this.chkSldRgnOnly.Text = "Record only the slide region";
            this.chkSldRgnOnly.UseVisualStyleBackColor = true;
            // 
            // chkEnableHotKey
            // 
            this.chkEnableHotKey.AutoSize = true;
            this.chkEnableHotKey.Location = new System.Drawing.Point(15, 167);
            this.chkEnableHotKey.Name = "chkEnableHotKey";
            this.chkEnableHotKey.TabIndex = 7;
            this.chkEnableHotKey.Tag = "1";
            this.chkEnableHotKey.Text = "Enable hot keys (F12 stop, F9 canvas, F11 whiteboard)";
            this.chkEnableHotKey.UseVisualStyleBackColor = true;
            // 
            // chkRecSystemAudio
            // 
            this.chkRecSystemAudio.AutoSize = true;
            this.chkRecSystemAudio.Location = new System.Drawing.Point(15, 189);
            this.chkRecSystemAudio.Name = "chkRecSystemAudio";
            this.chkRecSystemAudio.TabIndex = 8;
            this.chkRecSystemAudio.Tag = "0";
            this.chkRecSystemAudio.Text = "Record system audio";
            this.chkRecSystemAudio.UseVisualStyleBackColor = true;
            // 
            // chkLayeredWin
            // 
            this.chkLayeredWin.AutoSize = true;
            this.chkLayeredWin.Location = new System.Drawing.Point(15, 211);
            this.chkLayeredWin.Name = "chkLayeredWin";
            this.chkLayeredWin.TabIndex = 9;
            this.chkLayeredWin.Tag = "0";
            this.chkLayeredWin.Text = "Capture layered windows";
            this.chkLayeredWin.UseVisualStyleBackColor = true;
            // 
            // chkTrialPromote
            // 
            this.chkTrialPromote.AutoSize = true;
            this.chkTrialPromote.Location = new System.Drawing.Point(15, 233);
            this.chkTrialPromote.Name = "chkTrialPromote";
            this.chkTrialPromote.TabIndex = 10;
            this.chkTrialPromote.Tag = "1";
            this.chkTrialPromote.Text = "Show the evaluation notice before recording";
            this.chkTrialPromote.UseVisualStyleBackColor = true;
            // 
            // msgExpire
            // 
            this.msgExpire.AutoSize = true;
            this.msgExpire.Location = new System.Drawing.Point(15, 255);
            this.msgExpire.Name = "msgExpire";
            this.msgExpire.TabIndex = 11;
            this.msgExpire.Tag = "1";
            this.msgExpire.Text = "Remind me before the evaluation period ends";
            this.msgExpire.UseVisualStyleBackColor = true;
            // 
            // lFrameRate
            // 
            this.lFrameRate.AutoSize = true;
            this.lFrameRate.Location = new System.Drawing.Point(15, 287);
            this.lFrameRate.Name = "lFrameRate";
            this.lFrameRate.TabIndex = 12;
            this.lFrameRate.Text = "Frame rate:";
            // 
            // cboFrameRate
            // 
            this.cboFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFrameRate.Items.AddRange(new object[] { "Best (30 fps)", "High (20 fps)", "Medium (10 fps)", "Low (4 fps)" });
            this.cboFrameRate.Location = new System.Drawing.Point(180, 283);
            this.cboFrameRate.Name = "cboFrameRate";
            this.cboFrameRate.Size = new System.Drawing.Size(140, 20);
            this.cboFrameRate.TabIndex = 13;
            // 
            // lAudioBitrate
            // 
            this.lAudioBitrate.AutoSize = true;
            this.lAudioBitrate.Location = new System.Drawing.Point(15, 315);
            this.lAudioBitrate.Name = "lAudioBitrate";
            this.lAudioBitrate.TabIndex = 14;
            this.lAudioBitrate.Text = "Audio bitrate (kbps):";
            // 
            // cboAudioBitrate
            // 
            this.cboAudioBitrate.Items.AddRange(new object[] { "16", "24", "32", "48", "64", "96", "128" });
            this.cboAudioBitrate.Location = new System.Drawing.Point(180, 311);
            this.cboAudioBitrate.Name = "cboAudioBitrate";
            this.cboAudioBitrate.Size = new System.Drawing.Size(140, 20);
            this.cboAudioBitrate.TabIndex = 15;
            // 
            // lVideoSize
            // 
            this.lVideoSize.AutoSize = true;
            this.lVideoSize.Location = new System.Drawing.Point(15, 343);
            this.lVideoSize.Name = "lVideoSize";
            this.lVideoSize.TabIndex = 16;
            this.lVideoSize.Text = "Video size:";
            // 
            // cboVideoSize
            // 
            this.cboVideoSize.Items.AddRange(new object[] { "", "160x120", "320x240" });
            this.cboVideoSize.Location = new System.Drawing.Point(180, 339);
            this.cboVideoSize.Name = "cboVideoSize";
            this.cboVideoSize.Size = new System.Drawing.Size(140, 20);
            this.cboVideoSize.TabIndex = 17;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(224, 373);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(97, 28);
            this.cmdOK.TabIndex = 18;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(326, 373);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 28);
            this.cmdCancel.TabIndex = 19;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmConfig
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(438, 413);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cboVideoSize);
            this.Controls.Add(this.lVideoSize);
            this.Controls.Add(this.cboAudioBitrate);
            this.Controls.Add(this.lAudioBitrate);
            this.Controls.Add(this.cboFrameRate);
            this.Controls.Add(this.lFrameRate);
            this.Controls.Add(this.msgExpire);
            this.Controls.Add(this.chkTrialPromote);
            this.Controls.Add(this.chkLayeredWin);
            this.Controls.Add(this.chkRecSystemAudio);
            this.Controls.Add(this.chkEnableHotKey);
            this.Controls.Add(this.chkSldRgnOnly);
            this.Controls.Add(this.chkSetVolBefRec);
            this.Controls.Add(this.chkLowVolDetect);
            this.Controls.Add(this.chkShowRecStatus);
            this.Controls.Add(this.chkStartPen);
            this.Controls.Add(this.chkSkipPres);
            this.Controls.Add(this.chkAutoRecord);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkAutoRecord;
        private System.Windows.Forms.CheckBox chkSkipPres;
        private System.Windows.Forms.CheckBox chkStartPen;
        private System.Windows.Forms.CheckBox chkShowRecStatus;
        private System.Windows.Forms.CheckBox chkLowVolDetect;
        private System.Windows.Forms.CheckBox chkSetVolBefRec;
        private System.Windows.Forms.CheckBox chkSldRgnOnly;
        private System.Windows.Forms.CheckBox chkEnableHotKey;
        private System.Windows.Forms.CheckBox chkRecSystemAudio;
        private System.Windows.Forms.CheckBox chkLayeredWin;
        private System.Windows.Forms.CheckBox chkTrialPromote;
        private System.Windows.Forms.CheckBox msgExpire;
        private System.Windows.Forms.Label lFrameRate;
        private System.Windows.Forms.ComboBox cboFrameRate;
        private System.Windows.Forms.Label lAudioBitrate;
        private System.Windows.Forms.ComboBox cboAudioBitrate;
        private System.Windows.Forms.Label lVideoSize;
        private System.Windows.Forms.ComboBox cboVideoSize;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
